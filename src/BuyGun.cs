using UnityEngine;

/// <summary>
/// Wall weapon that can be bought. It sells the gun, or ammo when the player already holds that
/// gun, for cash or for Z-Bucks if it is locked.
/// </summary>
public class BuyGun : MonoBehaviour 
{
	//Cost of Purchasing the Gun + Ammo.
	public int m_cost; 				//Used for Cash Purchases Only.
	public int m_costZBucks; 		//Used for Z-Bucks Purchases.
	
	//Same for Ammo Purchases (could apply for normal or shotgun ammo).
	public int m_costForAmmo; 		//Used for Cash Purchases Only.
	public int m_costForAmmoZBucks; //Used for Z-Bucks Purchases.
	
	//The Weapon Num for purchase e.g DISC 0 (note string in Player handles name purchases, e.g 'Typhoon' or 'Broomstick').
	public int m_weaponNum;
	
	//Cached.
	GameObject m_gameplay;
	GameObject m_player;
	
	//Sexy Weapon Object.
	public GameObject m_renderObj1;
	public GameObject m_renderObj2;
	
	GameObject m_constantObj;
	
	//Descriptions.
	public string m_nameOfObject = string.Empty;
	public string m_description = "Purchase gun for $";
	public string m_descriptionAmmo = "Purchase ammo for $";
	public string m_descriptionUnavailable = "This weapon is locked, use your Z-Bucks to unlock it in the menu!";
	
	//Check if Locked.
	bool m_locked = true;
	
	//Colors.
	Color m_tintAvailable = new Color(0.0f, 1.0f, 0.0f, 1.0f);
	Color m_tintUnavailable = new Color(1.0f, 0.0f, 0.0f, 1.0f);

	//Beats Cash.
	public string m_purchaseCode = string.Empty;				//Need to Reference the Main List of BuyGun Codes.
	
	public bool IsLocked()
	{
		return m_locked;
	}
	
	public string GetDescription()
	{
		string constantObjControlsText = string.Empty;
		// The E-key hint is added only to locked guns on the "Other" platform.
		if(m_constantObj && m_locked == true && m_constantObj.GetComponent<ConstantObj>().PlatformIs() == "Other")
		{
			constantObjControlsText = " (Press \"E\")";
		}

		// The ammo text is shown when the gun is the secondary weapon and it is out of ammo, or
		// when it is the equipped gun. In every other case the full gun price is shown.
		if(m_player.GetComponent<Player>().GetCurrentGunIndex() != m_weaponNum && 
			m_player.GetComponent<Player>().GetSecondaryGunIndex() == m_weaponNum && m_player.GetComponent<Player>().IsOutOfAmmoSecondaryGun() == true)
		{
			//If player doesn't have this gun equipped, check if they have it as secondary.
			//Check if Out of Ammo.
			return m_descriptionAmmo + constantObjControlsText;
		}
		
		if(m_player.GetComponent<Player>().GetCurrentGunIndex() == m_weaponNum)
		{
			//Equipped.
			return m_descriptionAmmo + constantObjControlsText;
		}
		
		//Otherwise, return the default.
		return m_description + constantObjControlsText;
	}
	
	//Recursive Color Check.
	void ColorCheck(GameObject a_object, Color a_color)
	{
		//Do not Continue if this Object is Invalid.
		if(!a_object)
		{
			return;
		}
		
		//Check if the Object has a GunWall Script.
		if(a_object.GetComponent<GunWall>())
		{
			a_object.GetComponent<GunWall>().SetColor(a_color);
		}
				
		//This is a Placeholder for whether or not Children have been found.
		bool childControl = true;
		int counter = 0;
		while(childControl == true)
		{
			//Check if this Exceeds the Child Count.
			if(counter >= a_object.transform.childCount)
			{
				break;
			}
			
			//Increment Colour on Each Child.
			GameObject child = a_object.transform.GetChild(counter).gameObject;
			if(!child)
			{
				childControl = false;
			}
			else
			{
				ColorCheck(child, a_color);
			}
			
			counter++;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		// These defaults show the cash prices. For a locked gun they are overwritten below with
		// the Z-Bucks text.
		m_description = m_nameOfObject + " Unlocked. Cash purchase = $" + m_cost;
		m_descriptionAmmo = m_nameOfObject + " Unlocked. Cash purchase = $" + m_costForAmmo;
		
		m_constantObj = GameObject.FindWithTag("ConstantObj");
		
		m_gameplay = GameObject.FindWithTag("Scripts");
		m_player = m_gameplay.GetComponent<Gameplay>().GetPlayer();
		
		//Check if this Gun Requires a Purchase Code.
		if(m_purchaseCode == string.Empty)
		{
			ColorCheck(gameObject, m_tintAvailable);
			m_locked = false;
		}
		else
		{
			//Get Access to ConstantObj, this Determines whether the Player Purchased the Weapon (permanently, instant purchase uses costZBucks).
			GameObject constantObj = GameObject.FindWithTag("ConstantObj");
			if(constantObj)
			{
				if(constantObj.GetComponent<ConstantObj>().CheckItemZBucksIsUnlocked(m_purchaseCode) == true)
				{
					ColorCheck(gameObject, m_tintAvailable);
					m_locked = false;
				}
				else
				{
					ColorCheck(gameObject, m_tintUnavailable);
					m_locked = true;
					// A locked gun quotes m_costZBucks for the gun and m_costForAmmoZBucks for its ammo.
					m_description = m_nameOfObject + " Locked. Instant Purchase = " + m_costZBucks + " Z-Bucks or unlock permanently for " + constantObj.GetComponent<ConstantObj>().GetZBuckItemCost(m_purchaseCode) + " Z-Bucks via the main menu";
					m_descriptionAmmo = m_nameOfObject + " Locked. Instant Purchase = " + m_costForAmmoZBucks + " Z-Bucks or unlock permanently for " + constantObj.GetComponent<ConstantObj>().GetZBuckItemCost(m_purchaseCode) + " Z-Bucks via the main menu";
				}
			}
		}
	}//Start.

	//Purchase Weapon.
	public bool Purchase()
	{
		//Check if purchasable cash or z-bucks.
		bool acquiredViaZBucks = false;
		GameObject constantObj = GameObject.FindWithTag("ConstantObj");
		// Z-Bucks are charged only when a code is set and ConstantObj reports it as still locked.
		// Because the unlock state is read again here, a permanent unlock made after Start
		// switches payment to cash.
		if(constantObj && constantObj.GetComponent<ConstantObj>().CheckItemZBucksIsUnlocked(m_purchaseCode) == false
		   && m_purchaseCode != string.Empty)
		{
			acquiredViaZBucks = true;	
		}
		
		//Check if this Gun is the same as the Player's Current (or his empty secondary, as GetDescription offers ammo for it) and Check if Ammo is Full.
		bool secondaryOutOfAmmo = m_player.GetComponent<Player>().GetSecondaryGunIndex() == m_weaponNum && m_player.GetComponent<Player>().IsOutOfAmmoSecondaryGun() == true;
		if(m_player.GetComponent<Player>().GetCurrentGunIndex() == m_weaponNum || secondaryOutOfAmmo)
		{
			//Is Room for Ammo, continue to check cost..
			if(secondaryOutOfAmmo == false && m_player.GetComponent<Player>().IsAmmoFull() == true)
			{
				//Cancel Purchase.
				return false;
			}
			else
			{
				//Purchase via ZBucks.
				if(acquiredViaZBucks == true)
				{
					if(constantObj && constantObj.GetComponent<ConstantObj>().GetZBucks() >= m_costForAmmoZBucks)
					{
						//We Have Sufficient Funds - Purchase Ammo.
						constantObj.GetComponent<ConstantObj>().SpendZBucks(m_costForAmmoZBucks);
						
						//Update the Label.
						GameObject zBucksLbl = GameObject.FindWithTag("Z-BucksTotal");
						if(zBucksLbl)
						{
							zBucksLbl.GetComponent<SpriteText>().Text = constantObj.GetComponent<ConstantObj>().GetZBucks().ToString();
						}
						
						//Update Ammo.
						m_player.GetComponent<Player>().SwitchWeapons(m_weaponNum);
						
						//Return True.
						return true;
					}
				}
				else
				{
					//Purchase via Money.
					if(m_player.GetComponent<Player>().GetCash() >= m_costForAmmo)
					{
						//We Have Sufficient Funds - Purchase Ammo.
						m_player.GetComponent<Player>().SpendCash(m_costForAmmo);
						
						//Update Ammo.
						m_player.GetComponent<Player>().SwitchWeapons(m_weaponNum);
						
						//Return True.
						return true;
					}
				}
			}//Ammo Not Full.
		}//Same Gun.
		else
		{
			if(acquiredViaZBucks == true)
			{
				//Purchase via ZBucks.
				if(constantObj && constantObj.GetComponent<ConstantObj>().GetZBucks() >= m_costZBucks)
				{
					//We Have Sufficient Funds - Purchase Weapon.
					constantObj.GetComponent<ConstantObj>().SpendZBucks(m_costZBucks);
					
					//Update the Label.
					GameObject zBucksLbl = GameObject.FindWithTag("Z-BucksTotal");
					if(zBucksLbl)
					{
						zBucksLbl.GetComponent<SpriteText>().Text = constantObj.GetComponent<ConstantObj>().GetZBucks().ToString();
					}
					
					//Purchase Weapon.
					m_player.GetComponent<Player>().SwitchWeapons(m_weaponNum);
					
					//Return True.
					return true;
				}
			}
			else
			{
				//Purchase via Money.
				if(m_player.GetComponent<Player>().GetCash() >= m_cost)
				{
					//We Have Sufficient Funds - Purchase Weapon.
					m_player.GetComponent<Player>().SpendCash(m_cost);
					
					//Purchase Weapon.
					m_player.GetComponent<Player>().SwitchWeapons(m_weaponNum);
					
					//Return True.
					return true;
				}
			}
		}//Different Gun.
		
		//Default Return.
		return false;
	}//Purchase.
}//End of Class.
