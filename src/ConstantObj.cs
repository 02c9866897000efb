/*
 * Keeps the player's zBucks balance and purchase flags in PlayerPrefs and guards them with an MD5
 * digest. The digest covers the balance, the hashed items' purchase flags, a fixed checksum
 * string, the device identifier and a per-install random number. Awake picks that random number
 * and reads the install marker and graphics settings, Start fills the positional m_hashObjects
 * table, and RestoreZBucks then loads the balance and runs CheckZBuckHash, which resets balance
 * and items when the stored digest does not match. Balance changes rewrite the digest through
 * StoreHash. The same object also reports connectivity and device tiers, handles the Android back
 * key and posts statistics.
 */
using UnityEngine;
using System.Text;
using System.Security.Cryptography;

public class ConstantObj : MonoBehaviour {

	public string m_version = "1.1";
	private bool m_isConnectedToInternet = false;
	private string m_uniqueID = string.Empty;
	/// <summary>
	/// PlayerPrefs key holding the encoded digest; when it is absent HasPlayerPrefsBeenHacked
	/// returns true, so a first launch goes through ResetEverything.
	/// </summary>
	private string m_playerPrefsStr = "fps";
	private bool m_supportInitalRelease = true;
	
	public bool m_clearPlayerPrefs = false;
	public bool m_debug;
	private bool m_sd;
	
	private string m_zbHash = string.Empty;
	private string m_zbHashDecoded = string.Empty;
	/// <summary>
	/// Mixed into every digest, so changing this string makes every digest already stored on
	/// devices fail the next check and triggers a reset.
	/// </summary>
	private string m_zbCheckSum ="CHECKSUM_PLACEHOLDER";
	
	/// <summary>
	/// PlayerPrefs key for m_zbRandomNum, saved alongside the digest so the same number can be fed
	/// back in when verifying.
	/// </summary>
	private string m_randNumStr = "fpsr";
	public GameObject m_zBucksTotalObj;
	/// <summary>
	/// Starting balance; ResetEverything restores the same 15.
	/// </summary>
	private float m_zBucksTotal = 15.0f;
	
	public GameObject[] m_items;
	public GameObject[] m_itemsPurchases;
	
	private GameObject m_scripts;
	private GameObject m_mainMenuObj;
	
	private bool m_newInstall = true;
	/// <summary>
	/// PlayerPrefs key whose presence at Awake marks an earlier install; ResetEverything and the
	/// one-time device pass write this same key name.
	/// </summary>
	private string m_restoreID = "NewInstallS";
	
    /// <summary>
    /// Positional table of items whose purchase flag feeds the digest; all 300 slots contribute, so
    /// the slot order built in Start must stay the same between storing and checking.
    /// </summary>
    private GameObject[] m_hashObjects = new GameObject[300];
    private int m_hashObjectsUsed = 0;
	
    /// <summary>
    /// Set by ResetEverything on an earlier install; Update then counts m_closeAppTimer up to
    /// m_closeAppTimerMax seconds before quitting.
    /// </summary>
    private bool m_closeApp = false;
    private float m_closeAppTimerMax = 0.25f;
    private float m_closeAppTimer = 0;
	
	/// <summary>
	/// Set when a passing check finds the 'badcopy' marker left by a previous forced reset; Update
	/// consumes it to show a notice once.
	/// </summary>
	private bool m_badCopyDisplay;
	
	// Adding min specs graphic toggles..
	private string m_minSpecCheck = "low"; // this is checked on start [low, high]
	private string m_selectedMinSpecsKey = "graphicSpecs";
	/// <summary>
	/// Graphics tier in use; a value saved under m_selectedMinSpecsKey overrides detection in
	/// Awake.
	/// </summary>
	private string m_selectedMinSpecs = "low"; // high, low
	
	
	public bool IsConnectedToInternet()
	{
		return m_isConnectedToInternet;	
	}
	
	public void SetMainMenuObj(GameObject a_mainMenuObj)
	{
		m_mainMenuObj = a_mainMenuObj;	
	}
	
	public string GetUniqueID()
	{
		return m_uniqueID;	
	}
	
	public void SetZBucks(float a_zbucks)
	{
		m_zBucksTotal = a_zbucks;	
	}
	
	public float GetZBucks()
	{
		return m_zBucksTotal;
	}
	
	/// <summary>
	/// Adds to the balance and immediately re-stores digest and balance so the two stay consistent
	/// for the next CheckZBuckHash, then refreshes the on-screen total.
	/// </summary>
	public void AddToZBucks(float a_amount)
	{	
		m_zBucksTotal += a_amount;
		StoreHash();
		StoreZBucks();
		UpdateZBucks();
	}
	
	/// <summary>
	/// Per-install number mixed into the digest: picked in Awake only when no digest is stored yet,
	/// otherwise loaded from PlayerPrefs in HasPlayerPrefsBeenHacked. StoreHash saves whatever
	/// value is current, so on an existing install that load must happen before any store.
	/// </summary>
	int m_zbRandomNum;
	
	/// <summary>
	/// Subtracts without a lower bound; the result is persisted and hashed the same way as in
	/// AddToZBucks.
	/// </summary>
	public void SpendZBucks(float a_amount)
	{
		m_zBucksTotal -= a_amount;
		StoreZBucks();
		StoreHash();
		UpdateZBucks();
	}
	
	// check hash
	public bool HasPlayerPrefsBeenHacked()
	{
		string mobileID = string.Empty;
		mobileID = iPhoneSettings.uniqueIdentifier;
		
		if (PlayerPrefs.HasKey(m_playerPrefsStr))
		{
			m_zbHash = PlayerPrefs.GetString(m_playerPrefsStr);
			m_zbHashDecoded = DecodeHashStructure(m_zbHash);
			// Loading the random number here is what lets later StoreHash calls reproduce the same
			// digest.
			m_zbRandomNum = PlayerPrefs.GetInt(m_randNumStr);
	
			MD5 md5Hash = MD5.Create ();
			
			string hashItemsStr = string.Empty;
			
			// loop through all hashable objects
			// something purchased?
			for (int i = 0; i < m_hashObjects.Length; ++i)
			{
				GameObject obj = m_hashObjects[i];
				
				if (obj)
				{
					// loops through weapon products
					if (obj.GetComponent<ItemObj>())
					{
						hashItemsStr += obj.GetComponent<ItemObj>().m_isPurchased;
					}
				}
				else
				{
					hashItemsStr += "False";
				}
			}
			
			// * zBucks | powerups ( isOwned ) | checkSum | unique Device ID | random number
			string hash = GetMd5Hash(md5Hash, m_zBucksTotal + hashItemsStr + m_zbCheckSum + mobileID + m_zbRandomNum);
			string encoded = EncodeHashStructure(hash);
			string decoded = DecodeHashStructure(encoded);
			
			if (m_sd)
			{	
				print ("m_zBucksTotal: " + m_zBucksTotal + " hashItemsStr: " + hashItemsStr + " m_zbCheckSum: " + m_zbCheckSum + " mobileID: " + mobileID + " m_zbRandomNum: " + m_zbRandomNum );
				print ("m_zbHash: " + m_zbHash);
				print ("hash: " + hash);
				print ("m_zbHashDecoded: " + m_zbHashDecoded);
			}
			
			// A pass also consumes the 'badcopy' marker from a previous forced reset so the notice
			// shows only once.
			if (m_zbHashDecoded == hash)
			{	
				// old display of hack attempt
				if (PlayerPrefs.HasKey("badcopy"))
				{
					m_badCopyDisplay = true;
					PlayerPrefs.DeleteKey("badcopy");
				}
				if (m_sd) 
				{ print ("PASSED"); }
				return false; // not hacked
			}
			else
			{	
				if (m_sd) 
				{ print ("FAILED"); }
				return true;
			}
		}

		return true;
	}
	
	// takes all powerup and zbuck details and store in player prefs for "encryption"
	public void StoreHash()
	{
		// unique ID for device
		string mobileID = string.Empty;
		mobileID = iPhoneSettings.uniqueIdentifier;
	
		MD5 md5Hash = MD5.Create ();
		
		string hashItemsStr = string.Empty;
		
		// loop through all hashable objects
		// something purchased?
		for (int i = 0; i < m_hashObjects.Length; ++i)
		{
			GameObject obj = m_hashObjects[i];
			
			if (obj)
			{
				// loops through weapon products
				if (obj.GetComponent<ItemObj>())
				{
					hashItemsStr += obj.GetComponent<ItemObj>().m_isPurchased;
				}
			}
			else
			{
				hashItemsStr += "False";
			}
		}
		
		// * zBucks | powerups ( isOwned ) | checkSum | unique Device ID | random number
		string hash = GetMd5Hash(md5Hash, m_zBucksTotal + hashItemsStr + m_zbCheckSum + mobileID + m_zbRandomNum);
		string hashEncoded = EncodeHashStructure(hash);
		
		if (m_sd)
		{
			print ("m_zBucksTotal: " + m_zBucksTotal + " hashItemsStr: " + hashItemsStr + " m_zbCheckSum: " + m_zbCheckSum + " mobileID: " + mobileID + " m_zbRandomNum: " + m_zbRandomNum );
			print ("STORE H: " + hash); 
			print ("STORE EH: " + hashEncoded);
		}
		
		PlayerPrefs.SetString(m_playerPrefsStr, hashEncoded);
		PlayerPrefs.SetInt(m_randNumStr, m_zbRandomNum);

	}
	
	// adding random numbers into the MD5 hash, we can decode them, hack too hard!?
	private string EncodeHashStructure(string a_hash)
	{
		string totalHash = a_hash;
		string newTotalHash = string.Empty;
		
		int pos = 0;
		int size = 6;
		
		int totalLoops = 6; // not a dynamic variable yet!
		int strMaxLength = 8;
		
		for (int i = 0; i < totalLoops; ++i)
		{
			if (i + 1 >= totalLoops)
			{
				size = 2;
			}
			
			if (pos + size > totalHash.Length)
			{
				return string.Empty;
			}
			
			string str = totalHash.Substring(pos, size);
			pos += size;
			
			newTotalHash += str;
			
			for (int j = str.Length; j < strMaxLength; ++j)
			{
				// Random.Range with integer bounds excludes the upper bound, so padding digits run
				// from 0 to 8.
				int rand = Random.Range (0, 9);
				newTotalHash += rand;
			}
			
			if (i + 1 < totalLoops)
			{
				newTotalHash += "-";
			}
		}
		
		return newTotalHash;
		
	}
	
	/// <summary>
	/// Reverses EncodeHashStructure by reading 6 characters at offsets 0, 9, 18, 27 and 36 and 2
	/// characters at 45, skipping each chunk's padding and dash, which restores the 32-character
	/// digest. Input too short for any read yields an empty string, which never equals a
	/// 32-character digest.
	/// </summary>
	private string DecodeHashStructure(string a_hash)
	{
		string totalHash = a_hash;
		string newTotalHash = string.Empty;
		
		int pos = 0;
		int size = 6;
		
		int totalLoops = 6; // not a dynamic variable yet!

		for (int i = 0; i < totalLoops; ++i)
		{
			if (i + 1 >= totalLoops)
			{
				size = 2;
			}
			
			if (pos + size > totalHash.Length)
			{
				return string.Empty;
			}
			
			string str = totalHash.Substring(pos, size);
			// The step of 9 is the 6 digest characters plus 2 padding digits plus the dash.
			pos += (size + 3);
			
			newTotalHash += str;

		}
		
		return newTotalHash;
	}
	
	// get zBucks hash - console check
	public void CheckZBuckHash()
	{
		if (HasPlayerPrefsBeenHacked()) // reset play prefs??
		{							
			if (m_supportInitalRelease)
			{
				// Device exception found
				if (SystemInfo.deviceModel.Contains("Sony Ericsson"))
				{
					if (SystemInfo.deviceModel.Contains("R800") || 
						SystemInfo.deviceModel.Contains("Z1i") ||
						SystemInfo.deviceModel.Contains("SO-01") ||
						SystemInfo.deviceModel.Contains("LT15") ||
						SystemInfo.deviceModel.Contains("MT15"))
					{
						if (PlayerPrefs.HasKey("fpsse"))
						{
							if (m_sd) { print ("One chance, no more for this SONY ERICSSON device!"); }
							ResetEverything();
						}
						else
						{
							if (m_sd) { print ("SONY ERICSSON [original version could exist] ... letting slide!"); }
							PlayerPrefs.SetInt("fpsse", 1);
							PlayerPrefs.SetInt (m_restoreID, 1);
							if (m_sd) { print (">>> New install"); }
							// Re-storing from in-memory values accepts the current balance and
							// flags as the new valid state.
							StoreHash();
						}
						return;
					}
					
				}

				// Devices outside the list reset here; with m_supportInitalRelease false the else
				// branch resets as well.
				ResetEverything();
			}
			else
			{
				ResetEverything();
			}
			
		}
	}
		
	/// <summary>
	/// Returns the digest as 32 lowercase hex characters, two per byte, which is the length
	/// EncodeHashStructure expects.
	/// </summary>
	private string GetMd5Hash(MD5 md5Hash, string input) 
	{ 
		// convert the input string to a byte array and compute the hash
		byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));
		
		// create a new Stringbuilder to collect the bytes and create a string		
		StringBuilder sBuilder = new StringBuilder();
 	
		// loop through each byte of the hashed data 
		// and format each one as a hexadecimal string.
		for (int i = 0; i < data.Length; i++)
		{
			sBuilder.Append(data[i].ToString("x2"));
		}
 		
		// return the hexadecimal string. 
		return sBuilder.ToString();
	}

	// called from "CheckZBuckHash()" to hard reset, called when hacked
	private void ResetEverything()
	{
		// get inn-app purchases
		GameObject temp = GameObject.FindWithTag("InAppPurchases");
		
		if (temp && !m_newInstall)
		{
			temp.GetComponent<InAppPurchases>().DeleteNewInstallKey();
			m_closeApp = true;
			
			if (m_sd) {print (">>> Not new install");}
		}
		else
		{
			// Same key name as m_restoreID, so the next launch counts as an earlier install.
			PlayerPrefs.SetInt ("NewInstallS", 1);
			
			if (m_sd) {print (">>> New install");}
		}
		
		m_zBucksTotal = 15.0f;
		StoreZBucks();
		
		for (int i = 0; i < m_hashObjects.Length; ++i)
		{
			GameObject obj = m_hashObjects[i];
			
			if (obj)
			{
				if (obj.GetComponent<ItemObj>())
				{
					obj.GetComponent<ItemObj>().Refund();
				}
			}
		}
		
		if (m_sd)
		{ print ("RESET ALL"); }
		
		// Storing after the refunds makes the new digest match the reset state, so the next launch
		// passes the check.
		StoreHash();	
		
		if (!m_newInstall)
		{
			PlayerPrefs.SetInt ("badcopy", 1);
			Application.Quit();
		}
	}
	
	public void StoreZBucks()
	{
		PlayerPrefs.SetFloat("zBucks", m_zBucksTotal);
	}
	
	/// <summary>
	/// Loads the balance, or saves the current default when none is stored, before checking,
	/// because the digest covers the balance. Start must already have filled m_hashObjects for the
	/// item flags to match the stored digest.
	/// </summary>
	public void RestoreZBucks()
	{
		if (PlayerPrefs.HasKey("zBucks"))
		{
			m_zBucksTotal = PlayerPrefs.GetFloat("zBucks");
		}
		else
		{
			StoreZBucks();
		}
		
		CheckZBuckHash();
		UpdateZBucks();
	}
	
	public void UpdateZBucks()
	{
		if (m_zBucksTotalObj)
		{
			// The target object must carry a SpriteText component.
			m_zBucksTotalObj.GetComponent<SpriteText>().Text = m_zBucksTotal.ToString() ;
		}
	}
	
	/// <summary>
	/// Returns true only when an m_items entry with that purchase code is marked purchased; an
	/// unknown code returns false. Every entry must have an ItemObj.
	/// </summary>
	public bool CheckItemZBucksIsUnlocked(string a_itemID)
	{
		for(int i = 0; i < m_items.Length; ++i)
		{
			if (a_itemID == m_items[i].GetComponent<ItemObj>().m_purchaseCode)
			{
				if (m_debug)
				{
					print ("*** a_itemID ID ( " + a_itemID + " ) == item ID ( " + m_items[i].GetComponent<ItemObj>().m_purchaseCode + " ) ");
				}
				
				// power check - Hash
				if (m_items[i].GetComponent<ItemObj>().m_isPurchased)
				{
					if (m_debug)
					{
						print("*** item ID *HAS BEEN* purchased: " + a_itemID);
					}
					
					return true;
				}
				else
				{
					if (m_debug)
					{
						print ("*** this product is *NOT* purchased");
					}
				}

			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Updates only the first m_items entry with that code: false goes through ItemObj.Refund, true
	/// sets the flag. It does not re-store the digest, so for a hashed item the caller must call
	/// StoreHash afterwards.
	/// </summary>
	public void SetItemZBucks(string a_itemID, bool a_enabled)
	{
		for(int i = 0; i < m_items.Length; ++i)
		{
			if (a_itemID == m_items[i].GetComponent<ItemObj>().m_purchaseCode)
			{				
				if (m_debug)
				{
					print ("*** a_itemID ID ( " + a_itemID + " ) == item ID ( " + m_items[i].GetComponent<ItemObj>().m_purchaseCode + " ) ");
				}
				
				if (!a_enabled)
				{					
					m_items[i].GetComponent<ItemObj>().Refund();
				}
				else
				{
					m_items[i].GetComponent<ItemObj>().m_isPurchased = a_enabled;
				}				
				
				return;
			}
		}	
	}
	
	/// <summary>
	/// Same lookup as CheckItemZBucksIsUnlocked, over m_itemsPurchases.
	/// </summary>
	public bool CheckItemPurchasesIsUnlocked(string a_itemID)
	{
		for(int i = 0; i < m_itemsPurchases.Length; ++i)
		{
			if (a_itemID == m_itemsPurchases[i].GetComponent<ItemObj>().m_purchaseCode)
			{
				if (m_debug)
				{
					print ("*** a_itemID ID ( " + a_itemID + " ) == item ID ( " + m_itemsPurchases[i].GetComponent<ItemObj>().m_purchaseCode + " ) ");
				}
				
				if (m_itemsPurchases[i].GetComponent<ItemObj>().m_isPurchased)
				{
					print("*** item ID *HAS BEEN* purchased: " + a_itemID);
					return true;
				}
				else
				{
					if (m_debug)
					{
						print ("*** this product is *NOT* purchased");
					}
				}
			}
		}
		
		
		return false;
	}
	
	// set an item to true or false - IsPurchased
	public void SetItemPurchase(string a_itemID, bool a_enabled)
	{
		for(int i = 0; i < m_itemsPurchases.Length; ++i)
		{
			if (a_itemID == m_itemsPurchases[i].GetComponent<ItemObj>().m_purchaseCode)
			{				
				if (m_debug)
				{
					print ("*** a_itemID ID ( " + a_itemID + " ) == item ID ( " + m_itemsPurchases[i].GetComponent<ItemObj>().m_purchaseCode + " ) ");
				}
				
				if (!a_enabled)
				{					
					m_itemsPurchases[i].GetComponent<ItemObj>().Refund();
				}
				else
				{
					m_itemsPurchases[i].GetComponent<ItemObj>().m_isPurchased = a_enabled;
				}				
				
				return;
			}
		}	
	}
	
	// purpose: get cost of zbuck product
	public float GetZBuckItemCost(string a_itemID)
	{
		for(int i = 0; i < m_items.Length; ++i)
		{
			if (a_itemID == m_items[i].GetComponent<ItemObj>().m_purchaseCode)
			{
				return m_items[i].GetComponent<ItemObj>().m_cost;
			}
		}
		
		return 0.0f;
	}
	
	/// <summary>
	/// Counts Wi-Fi and carrier data as connected; any other reachability leaves the flag false.
	/// </summary>
	public void RefreshCheckInternetConnection()
	{
	    m_isConnectedToInternet = false;
	    if (iPhoneSettings.internetReachability == iPhoneNetworkReachability.ReachableViaWiFiNetwork || 
	        iPhoneSettings.internetReachability == iPhoneNetworkReachability.ReachableViaCarrierDataNetwork )
	    {
	        m_isConnectedToInternet = true;	
	    }
		
		if (m_debug)
		{
			print ("m_isConnectedToInternet: " + m_isConnectedToInternet);
		}
	}
	
	public string GetMinimumSpecs()
	{
		return m_minSpecCheck;	
	}
	
	public string GetSelectedMinimumSpecs()
	{
		return m_selectedMinSpecs;	
	}
	
	/// <summary>
	/// Persists immediately, so the choice overrides detection on the next Awake.
	/// </summary>
	public void SetSelectedMinimumSpecs(string a_specs)
	{
		m_selectedMinSpecs = a_specs;
		PlayerPrefs.SetString(m_selectedMinSpecsKey, m_selectedMinSpecs);
	}
	
	/// <summary>
	/// Persists across scene loads. Picks the digest random number only before a digest exists,
	/// notes an earlier install, caches the device id, and loads the saved graphics tier or detects
	/// and saves one on first run.
	/// </summary>
	void Awake()
	{
		DontDestroyOnLoad(this);
		
		// random number for hash add-on
		if (!PlayerPrefs.HasKey(m_playerPrefsStr))
		{
			m_zbRandomNum = Random.Range(1000, 9999);
		}
		
		// Old Device
		if (PlayerPrefs.HasKey(m_restoreID))
		{
			if (m_sd) {print (">>> Found Old install");}
			m_newInstall = false;
		}
		
		RefreshCheckInternetConnection();
		
		if (m_debug)
		{
			print ("m_uniqueID: " + iPhoneSettings.uniqueIdentifier );
		}
		m_uniqueID = iPhoneSettings.uniqueIdentifier;
		
		// retrieve min specs first
		bool isMinSpecStored = false;
		if (PlayerPrefs.HasKey(m_selectedMinSpecsKey))
		{
			m_selectedMinSpecs = PlayerPrefs.GetString(m_selectedMinSpecsKey);
			isMinSpecStored = true;
		}
		
		// The detected-spec value is set to 'high' whatever the device; only m_selectedMinSpecs
		// varies.
		m_minSpecCheck = "high";
		
		// store new settings
		if (!isMinSpecStored)
		{
			m_selectedMinSpecs = CheckMinimumSpecs();
			PlayerPrefs.SetString(m_selectedMinSpecsKey, m_selectedMinSpecs);
		}
		
		if (m_debug)
		{
			print ("m_selectedMinSpecs: " + m_selectedMinSpecs);
		}
	}
	
	/// <summary>
	/// Asks each non-null m_items entry to re-check its purchase state.
	/// </summary>
	public void RefreshCheckAllUpates()
	{
		for(int i = 0; i < m_items.Length; ++i)
		{
			GameObject obj = m_items[i];
			
			if (obj)
			{
				obj.GetComponent<ItemObj>().CheckIfPurchased();
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		
		if (m_clearPlayerPrefs)
		{
			PlayerPrefs.DeleteAll();
		}
		
		m_scripts = GameObject.FindWithTag("Scripts");
		
		// array too small
		if (m_hashObjects.Length < (m_itemsPurchases.Length + m_items.Length))
		{
			print ("OUT OF HASH OBJECT SPOTS ... 5001 to many!!!");
			Application.Quit();
		}
		
		for (int i = 0; i < m_hashObjects.Length; ++i)
		{
			m_hashObjects[i] = null;
		}
		
		for(int i = 0; i < m_itemsPurchases.Length; ++i)
		{
			GameObject obj = m_itemsPurchases[i];
			
			if (obj)
			{
				if (obj.GetComponent<ItemObj>().m_mustHash)
				{
					m_hashObjects[m_hashObjectsUsed] = obj;
					++m_hashObjectsUsed;	
				}
			}
		}
		
		for(int i = 0; i < m_items.Length; ++i)
		{
			GameObject obj = m_items[i];
			
			if (obj)
			{
				if (obj.GetComponent<ItemObj>().m_mustHash)
				{
					m_hashObjects[m_hashObjectsUsed] = obj;
					++m_hashObjectsUsed;	
				}
			}
		}
		
		UpdateZBucks();
	}

	// Update is called once per frame
	void Update () {
	    // Gives 0.25 seconds after ResetEverything sets m_closeApp before quitting.
	    if (m_closeApp)
	    {
	        m_closeAppTimer += (1.0f * Time.deltaTime);
	        if (m_closeAppTimer >  m_closeAppTimerMax)
	        {
	            Application.Quit();
	        }
	    }
		
		// display with simple text in game.. looks unprofessional				
		if (m_badCopyDisplay)
		{
			GameObject obj = GameObject.FindWithTag("NotificationObj");
			if (obj && !m_newInstall)
			{
				obj.GetComponent<NotificationObj>().SetText("Unauthorised copy was detected resulting in a clean install.");
				obj.GetComponent<NotificationObj>().Display(true, 10.0f);
				obj.GetComponent<NotificationObj>().DontOverrideText();
				m_badCopyDisplay = false;
			}
		}
		
		if (Application.platform == RuntimePlatform.Android)
		{
			// The back key from a gameplay or loading scene returns to the main menu; on the
			// main-menu scene, with a menu object registered, it quits.
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				// go back to main menu
			    if (Application.loadedLevelName == "Game" || Application.loadedLevelName == "Tutorial" || Application.loadedLevelName == "Loading" || Application.loadedLevelName == "LoadingTutorial")
			    {
					Application.LoadLevel("LoadingToMainMenu");
			        return;
			    }
				
				// back out to main menu
				if (m_mainMenuObj)
				{
				    if (Input.GetKey(KeyCode.Escape))
				    {
				        if (Application.loadedLevelName == "MainMenu1")
				        {
				            Application.Quit();
							return;
				        }
				    }
				}
			}
		}

	}
	
	/// <summary>
	/// Chooses 'high' or 'low'. Screens wider than 1000 pixels are 'high' only for the listed
	/// tablet generation or model. An unknown generation is 'high' on the iOS player or for the
	/// listed device models. Known generations all end as 'low'.
	/// </summary>
	public string CheckMinimumSpecs()
	{
		print ("SystemInfo.deviceModel: " + SystemInfo.deviceModel);
		
		if (Screen.width > 1000) // ipad
		{
			if (iPhoneSettings.generation == iPhoneGeneration.iPad2Gen || SystemInfo.deviceModel.Contains("NVIDIA Cardhu"))
			{
				return "high";
			}
			else
			{
				return "low";
			}
		}
		
		if (iPhoneSettings.generation == iPhoneGeneration.Unknown)
		{
			if (iPhoneSettings.generation == iPhoneGeneration.iPhone || 
				iPhoneSettings.generation == iPhoneGeneration.iPhone3G || 
				iPhoneSettings.generation == iPhoneGeneration.iPhone3GS ||
				iPhoneSettings.generation == iPhoneGeneration.iPodTouch1Gen ||
				iPhoneSettings.generation == iPhoneGeneration.iPodTouch2Gen ||
				iPhoneSettings.generation == iPhoneGeneration.iPodTouch3Gen ||
				iPhoneSettings.generation == iPhoneGeneration.iPodTouch4Gen ||
				iPhoneSettings.generation == iPhoneGeneration.iPad1Gen ||
				iPhoneSettings.generation == iPhoneGeneration.iPhone4)
			{
				return "low";
			}
			
			if (Application.platform == RuntimePlatform.IPhonePlayer) // iOS
			{
				return "high";
			}
			
			
			// sony ericsson
			if (SystemInfo.deviceModel.Contains("Sony Ericsson"))
			{
			
				if (SystemInfo.deviceModel.Contains("R800") || 
					SystemInfo.deviceModel.Contains("Z1i") ||
					SystemInfo.deviceModel.Contains("SO-01") ||
					SystemInfo.deviceModel.Contains("LT15") ||
					SystemInfo.deviceModel.Contains("MT15"))
				{
					return "high";
				}
			}
					
			
			return "low";
		}
		
		if (iPhoneSettings.generation == iPhoneGeneration.iPhone || 
			iPhoneSettings.generation == iPhoneGeneration.iPhone3G || 
			iPhoneSettings.generation == iPhoneGeneration.iPhone3GS ||
			iPhoneSettings.generation == iPhoneGeneration.iPodTouch1Gen ||
			iPhoneSettings.generation == iPhoneGeneration.iPodTouch2Gen ||
			iPhoneSettings.generation == iPhoneGeneration.iPodTouch3Gen ||
			iPhoneSettings.generation == iPhoneGeneration.iPodTouch4Gen ||
			iPhoneSettings.generation == iPhoneGeneration.iPad1Gen ||
			iPhoneSettings.generation == iPhoneGeneration.iPhone4)
		{
			return "low";
		}
		
		return "low";
	}
	
	/// <summary>
	/// Wide screens return true only for that tablet generation, an unknown generation returns
	/// true, and every known generation returns false.
	/// </summary>
	public bool DeviceSoundEnabled()
	{
		if (Screen.width > 1000) // ipad
		{
			if (iPhoneSettings.generation == iPhoneGeneration.iPad2Gen)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		
		if (iPhoneSettings.generation == iPhoneGeneration.Unknown)
		{
			return true;
		}
		
		if (iPhoneSettings.generation == iPhoneGeneration.iPhone || 
			iPhoneSettings.generation == iPhoneGeneration.iPhone3G || 
			iPhoneSettings.generation == iPhoneGeneration.iPhone3GS ||
			iPhoneSettings.generation == iPhoneGeneration.iPodTouch1Gen ||
			iPhoneSettings.generation == iPhoneGeneration.iPodTouch2Gen ||
			iPhoneSettings.generation == iPhoneGeneration.iPodTouch3Gen ||
			iPhoneSettings.generation == iPhoneGeneration.iPodTouch4Gen ||
			iPhoneSettings.generation == iPhoneGeneration.iPad1Gen ||
			iPhoneSettings.generation == iPhoneGeneration.iPhone4)
		{
			return false;
		}
		
		return false;
	}
	
	// for statistic tracking, what platform are we on?
	public string PlatformIs()
	{
		// apple
		return "iOS";
	}
	
	// function to project to statistic website
	/**
	 * Statistical pipe
	 */
	public void WriteToDBPlayerDirection(float a_wave, string a_action)
	{
		// Posts the wave value, device id, action text, current balance and device model as form
		// fields; constructing the WWW object starts the request.
		string theURL = "http://stats.example/insert-record-player-direction.php";
			
		GameObject con = GameObject.FindWithTag("ConstantObj");
		
		//a form object that will be POSTed to the server
		WWWForm form = new WWWForm();
		form.AddField("value0", a_wave.ToString());
		form.AddField("device_id", GetUniqueID());
		form.AddField("description", a_action);
		form.AddField("value1", GetZBucks().ToString());
		
		string model = "invalid";
		model = SystemInfo.deviceModel;
		
		form.AddField("model", model);
		
		
		WWW www = new WWW(theURL, form);
		
		if (www.error != null)
		{
			Debug.Log(www.error);
		}
		else
		{
			Debug.Log("Finished Uploading Stats");	
		}
	}
}
