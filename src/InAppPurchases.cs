/*
 * Connects in-app purchases between the game and the StoreKitBinding calls and StoreKitManager
 * events. The object survives scene loads, records the first launch in PlayerPrefs, and hooks the
 * store events on its first Update. PurchaseItem and the purchaseSuccessful event both end in
 * ManageItems. ManageItems finds each ConstantObj item whose purchase code matches the ID, then
 * either starts a store purchase or marks the item purchased. Messages go through the
 * NotificationObj object when one exists. The class also hands out one of two temporary advert
 * textures for phone or tablet.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class InAppPurchases : MonoBehaviour
{
	public bool m_debug = false;
	
	public Texture2D m_tmpPhoneAdvert = null;
	public Texture2D m_tmpTabletAdvert = null;
	public Texture2D m_tmpPhoneAdvertPC = null;
	public Texture2D m_tmpTabletAdvertPC = null;
	
	/// <summary>
	/// This stays false until CheckInAppPurchasesEnabled asks the store. ManageItems, PurchaseItem
	/// and RestoreTransactions all depend on it.
	/// </summary>
	private bool m_isBillingSupported = false;
	
	// Restore
	private bool m_recoverInAppPurchases = false;
	private bool m_newInstall = true;
	/// <summary>
	/// A PlayerPrefs key whose presence marks an earlier launch.
	/// </summary>
	private string m_restoreID = "NewInstall";
	
	public bool m_testMode = true;
	
	public bool GetIsBillingSupported()
	{
		return m_isBillingSupported;
	}
	
	/////////////////////////////////////////////////////
	// Restore Purchases
	/////////////////////////////////////////////////////
	public bool IsNewInstall()
	{
		return m_newInstall;
	}
	
	public void DeleteNewInstallKey()
	{
		PlayerPrefs.DeleteKey( m_restoreID );
	}
	
	public void CheckInAppPurchasesEnabled()
	{
		// Once the answer is true it is cached and the store is not asked again. A false answer is
		// asked again on the next call.
		if ( m_isBillingSupported == true )
		{
			return;
		}

		m_isBillingSupported = StoreKitBinding.canMakePayments();
	}

	public void RestoreTransactions()
	{
		GameObject constantObj = GameObject.FindWithTag( "ConstantObj" );
		GameObject notification = GameObject.FindWithTag( "NotificationObj" );
		
		// A ConstantObj is required here. An offline device only gets a message.
		if ( constantObj.GetComponent<ConstantObj>().IsConnectedToInternet() == false )
		{
			if ( notification != null )
			{
				notification.GetComponent<NotificationObj>().SetText( "An internet connect is required to restore In-App Purchases" );
				notification.GetComponent<NotificationObj>().Display( true, 5.0f );
			}
		}
		else if ( m_isBillingSupported == true && notification != null )
		{
			// The restore request is sent only when billing is supported and a notification object
			// exists. Results come back through restoreTransactionsFinished or
			// restoreTransactionsFailed, which only log.
			if ( notification != null )
			{
				notification.GetComponent<NotificationObj>().SetText( "Retrieving previous purchases - Authorisation may be needed" );
				notification.GetComponent<NotificationObj>().Display( true, 3.75f );
			}
			
			StoreKitBinding.restoreCompletedTransactions();
		}
		else
		{
			if ( notification != null )
			{
				notification.GetComponent<NotificationObj>().SetText( "Transaction restore failed" );
				notification.GetComponent<NotificationObj>().Display( true, 2.5f );
			}
		}
	}
	/////////////////////////////////////////////////////
	// Restore Purchases
	/////////////////////////////////////////////////////	
	void Awake()
	{
		// This keeps the object, and the event hooks added in Update, alive across scene loads.
		DontDestroyOnLoad( transform.gameObject );
		
		if( m_debug == true )
		{
			Debug.Log( "InAppPurchases - Awake Function()" );
		}
	}
	
	void Start()
	{
		/////////////////////////////////////////////////////
		// Restore Purchases
		/////////////////////////////////////////////////////
		if ( PlayerPrefs.HasKey( m_restoreID ) == true )
		{
			// The key is already present because an earlier launch wrote it.
			m_newInstall = false;
			
			if ( m_debug == true )
			{
				print( "This 'IS NOT' a new install ... no need to restore transactions" );
			}
		}
		else
		{
			// On first launch, m_newInstall stays true for this session. The key written here
			// makes the next launch count as not new, unless DeleteNewInstallKey removes it.
			PlayerPrefs.SetInt( m_restoreID, 1 );
		}
		/////////////////////////////////////////////////////
		// Restore Purchases
		/////////////////////////////////////////////////////
	}
	
	private bool m_initBilling = true;

	void Update()
	{
		// Each store event is hooked once. The flag stops later frames from adding the same
		// handlers again, which would run every handler several times per event.
		if ( m_initBilling == true )
		{
			StoreKitManager.purchaseSuccessful += purchaseSuccessful;
			StoreKitManager.purchaseCancelled += purchaseCancelled;
			StoreKitManager.purchaseFailed += purchaseFailed;
			StoreKitManager.receiptValidationFailed += receiptValidationFailed;
			StoreKitManager.receiptValidationRawResponseReceived += receiptValidationRawResponseReceived;
			StoreKitManager.receiptValidationSuccessful += receiptValidationSuccessful;
			StoreKitManager.productListReceived += productListReceived;
			StoreKitManager.productListRequestFailed += productListRequestFailed;
			StoreKitManager.restoreTransactionsFailed += restoreTransactionsFailed;
			StoreKitManager.restoreTransactionsFinished += restoreTransactionsFinished;
			
			m_initBilling = false;
		}
	}
	
	//// BILLING FUNCTIONS /////////////////////////
	/////////////////////////////////////////////////////////////////////////////////////////
	private void productListReceived( List<StoreKitProduct> productList )
	{
		if( m_debug == true )
		{
			Debug.Log( "total productsReceived: " + productList.Count );
		}
		
		foreach( StoreKitProduct product in productList )
		{
			if( m_debug == true )
			{
				Debug.Log( product.ToString() + "\n" );
			}
		}
	}
	
	
	private void productListRequestFailed( string error )
	{
		if( m_debug == true )
		{
			Debug.Log( "productListRequestFailed: " + error );
		}
	}
	
	private void receiptValidationSuccessful()
	{
		if( m_debug == true )
		{
			Debug.Log( "receipt validation successful" );
		}
	}
	
	private void receiptValidationFailed( string error )
	{
		if( m_debug == true )
		{
			Debug.Log( "receipt validation failed with error: " + error );
		}
	}
	
	private void receiptValidationRawResponseReceived( string response )
	{
		if( m_debug == true )
		{
			Debug.Log( "receipt validation raw response: " + response );
		}
	}
	
	private void purchaseFailed( string error )
	{
		if( m_debug == true )
		{
			Debug.Log( "purchase failed with error: " + error );
		}
	}
	
	private void purchaseCancelled( string error )
	{
		if( m_debug == true )
		{
			Debug.Log( "purchase cancelled with error: " + error );
		}
	}
	
	private void purchaseSuccessful( string productIdentifier, string receipt, int quantity )
	{
		// This marks the matching item purchased. The quantity is only logged.
		ManageItems( productIdentifier, "PurchaseSucceededEvent" );
				
		if( m_debug == true )
		{
			Debug.Log( "purchased product: " + productIdentifier + ", quantity: " + quantity );
		}	
	}
	
	private void restoreTransactionsFailed( string error )
	{
		if( m_debug == true )
		{
			Debug.Log( "restoreTransactionsFailed: " + error );
		}
	}
	
	private void restoreTransactionsFinished()
	{
		if( m_debug == true )
		{
			Debug.Log( "restoreTransactionsFinished" );
		}
	}
	/////////////////////////////////////////////////////////////////////////////////////////
	//// BILLING FUNCTIONS /////////////////////////
	
	
	private void ManageItems( string a_itemID, string a_functionality )
	{
		if ( m_debug == true )
		{
			print( "ManageItems: a_itemID = " + a_itemID );
		}
		
		if ( m_debug == true )
		{
			Debug.Log ("ManageItems: a_functionality 1 = " + a_functionality);
		}
		
		GameObject constantObj = GameObject.FindWithTag( "ConstantObj" );
		
		// This early return also drops purchase success events. Outside test mode,
		// CheckInAppPurchasesEnabled must already have reported support.
		if ( m_isBillingSupported == false && m_testMode == false )
		{
			if ( constantObj != null )
			{
				GameObject notification = GameObject.FindWithTag( "NotificationObj" );
				if ( notification != null )
				{
					notification.GetComponent<NotificationObj>().SetText( "In-App Billing is not supported on your device" );
					notification.GetComponent<NotificationObj>().Display( true, 3.5f );
				}
			}
			
			return;
		}
			
		// Every item with a matching code is processed, so duplicate codes act on each of them. An
		// unknown ID does nothing. ConstantObj must exist at this point.
		for( int pIndex = 0; pIndex < constantObj.GetComponent<ConstantObj>().m_itemsPurchases.Length; ++pIndex )
		{
			GameObject purchaseItem = constantObj.GetComponent<ConstantObj>().m_itemsPurchases[ pIndex ];
			
			if ( m_debug == true )
			{
				print( "ManageItems: a_itemID ( " + a_itemID + " ) == m_itemIDs[pIndex] ( " + purchaseItem.GetComponent<ItemObj>().m_purchaseCode + " )" );
			}

			if ( a_itemID == purchaseItem.GetComponent<ItemObj>().m_purchaseCode )
			{
				///////////////////////////////////////////////////
				// Purchasing Process
				///////////////////////////////////////////////////
				if 		( a_functionality == "PurchaseItem" )
				{
					// Test mode marks the item at once, and no store purchase is made.
					if ( m_testMode == true )
					{
						// Test Item
						StoreKitBinding.validateReceipt( a_itemID, true );
						purchaseItem.GetComponent<ItemObj>().Purchased();
						
						if ( m_debug == true )
						{						
							Debug.Log ("Purchase Test Product: " + a_itemID);
						}
					}
					else
					{
						// gets you some data about the product from iTunes Connect
						StoreKitBinding.requestProductData( a_itemID );
						// One unit is bought. The item is marked only when purchaseSuccessful
						// arrives.
						StoreKitBinding.purchaseProduct( a_itemID, 1 );
						
						if ( m_debug == true )
						{						
							Debug.Log ("Purchase Product ID: " + a_itemID);
						}
					}
				}
				else if ( a_functionality == "PurchaseSucceededEvent" )
				{
					purchaseItem.GetComponent<ItemObj>().Purchased();
					
					if ( m_debug == true )
					{						
						Debug.Log ("Product ID Enabled: " + a_itemID);
					}
				}
				
				///////////////////////////////////////////////////
				// Purchasing Process
				///////////////////////////////////////////////////
			}
		}
	}
	
	public void PurchaseItem( string a_itemID )
	{
		GameObject notification = GameObject.FindWithTag( "NotificationObj" );
		
		// The progress notice appears only when billing is supported.
		if ( notification != null && m_isBillingSupported == true )
		{
			notification.GetComponent<NotificationObj>().SetText( "Processing Purchase ..." );
			notification.GetComponent<NotificationObj>().Display( true, 3.5f );
		}
		
		GameObject constantObj = GameObject.FindWithTag( "ConstantObj" );
		if ( constantObj != null )
		{
			// The internet check is skipped in test mode and when ConstantObj is missing.
			if ( m_testMode == false )
			{
				if ( constantObj.GetComponent<ConstantObj>().IsConnectedToInternet() == false )
				{
					if ( notification != null )
					{
						notification.GetComponent<NotificationObj>().SetText( "An internet connect is required for In-App Purchases" );
						notification.GetComponent<NotificationObj>().Display( true, 3.5f );
					}
					
					return;
				}
			}
		}
		
		ManageItems( a_itemID, "PurchaseItem" );
	}
	
	public Texture2D GetTempAdvertPhone()
	{
		// The int Random.Range(0, 2) returns 0 or 1, so each texture has an even chance and the
		// default case is not reached.
		int rand = UnityEngine.Random.Range( 0, 2 );
		switch ( rand )
		{
		case 0:
			return m_tmpPhoneAdvert;
		case 1:
			return m_tmpPhoneAdvertPC;
		default:
			return m_tmpPhoneAdvert;
		}
	}
	
	public Texture2D GetTempAdvertTablet()
	{
		int rand = UnityEngine.Random.Range( 0, 2 );
		switch ( rand )
		{
		case 0:
			return m_tmpTabletAdvert;
		case 1:
			return m_tmpTabletAdvertPC;
		default:
			return m_tmpTabletAdvertPC;
		}
	}	
	
	public bool IsAdvertPhone( Texture2D a_advert )
	{
		// This lets callers tell which layout a texture from the two getters belongs to.
		if ( a_advert == m_tmpPhoneAdvert
			|| a_advert == m_tmpPhoneAdvertPC )
		{
			return true;
		}
		return false;
	}
}
