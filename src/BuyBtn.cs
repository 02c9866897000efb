using UnityEngine;

/// <summary>
/// Purchase prompt for the object the player is near. SetObject picks the target and the payment
/// icon, UseBtn charges for it, and Update restores the icon colour after a failed purchase.
/// </summary>
public class BuyBtn : MonoBehaviour 
{
	//Get These Variables from the Scripts Object (Aspect Ratio and Screen Resolution).
	Vector2 m_baseScreenResolution;
	Vector2 m_screenRatio;
	
	//Mouse.
	GameObject m_object;
	GameObject m_announcementObj;
	GameObject m_buyBtn;
	
	GameObject m_xperiaController;
	GameObject m_inGameMenu;
	GameObject m_scripts;
	GameObject m_player;
	GameObject m_constantObj;
	
	float m_invalidPurchaseTimer = 0.0f;
	bool m_invalidPurchase = false;
	
	private Color m_redColor = new Color(1.0f, 0.0f, 0.0f, 1.0f);
	private Color m_whiteColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	private Color m_normalColor = new Color(0.5215f, 0.5215f, 0.5215f, 1.0f);
	
	GameObject m_cashIcon;
	GameObject m_zBuckIcon;
	
	public Material m_buyWithZBucks;
	public Material m_buyWithCash;
	bool m_paymentViaZBucks = false;
	
	public GameObject m_audioPurchased;
	public GameObject m_audioNotEnoughCash;
	
	//Custom Offset //This is for the Xperia Play, 
    //move the main body up a bit and clip the Vendor where it goes hidden under the main body.
    Vector2 m_offset = new Vector2(0.0f, 0.0f);

	//Delegate Declared.
	void BtnBuy(ref POINTER_INFO ptr)
	{
		//Release Event or Tap Event.
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF || ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			//Use / Buy.
			UseBtn();
		}
	}
	
	public void ChangePurchaseBtn(bool a_zbuckMaterial)
	{
		// The material and m_paymentViaZBucks are always set together, because UseBtn reads the
		// flag to choose which currency icon flashes red.
		if(a_zbuckMaterial)
		{
			m_buyBtn.renderer.material = m_buyWithZBucks;
			m_paymentViaZBucks = true;
		}
		else
		{
			m_buyBtn.renderer.material = m_buyWithCash;
			m_paymentViaZBucks = false;
		}
	}
	
	public void RefreshDescription()
	{
		// Only BuyGun text is refreshed, since its description depends on whether the player holds
		// the gun.
		if(m_object != null && m_object.tag == "BuyGun")
		{
			string description = m_object.GetComponent<BuyGun>().GetDescription();
			
			SetAnnouncementText(description, true);
		}
	}
	
	public void SetObject(GameObject a_object)
	{
		m_object = a_object;
		
		if(m_object != null && m_buyBtn)
		{
			//Check if the Power is Active.
			if(m_object.tag == "Power" && m_object.GetComponent<Power>().m_active == true)
			{
				Hide();
				SetAnnouncementText(string.Empty, false);
				m_object = null;
				return;
			}
			
			//Check if the Trap Button is Activated.
			if(m_object.tag == "TrapSwitch" && m_object.GetComponent<TrapSwitch>().IsActivated() == true)
			{
				Hide();
				SetAnnouncementText(string.Empty, false);
				m_object = null;
				return;
			}
			
			//Show.
			Show();
		
			if(m_announcementObj)
			{
				if(m_object.tag == "Door")
				{
					//Get the Description.
					string description = m_object.transform.parent.GetComponent<Door>().GetDescription();
					
					ChangePurchaseBtn(false);
					SetAnnouncementText(description, true);
				}
				
				if(m_object.tag == "BuyGun")
				{
					//Get the Description.
					string description = m_object.GetComponent<BuyGun>().GetDescription();
					
					// A locked gun can only be bought instantly with Z-Bucks, so the button
					// switches to the Z-Bucks material.
					if(m_object.GetComponent<BuyGun>().IsLocked() == true)
					{
						ChangePurchaseBtn(true);	
					}
					else
					{
						ChangePurchaseBtn(false);	
					}
					
					SetAnnouncementText(description, true);
				}
				
				if(m_object.tag == "GunBox")
				{
					//Get the Description.
					string description = m_object.GetComponent<GunBox>().GetDescription();
					
					// In the Tutorial level the gun box is paid for with cash, while every other
					// level uses Z-Bucks.
					if(Application.loadedLevelName == "Tutorial")
					{
						ChangePurchaseBtn(false);
					}
					else
					{
						ChangePurchaseBtn(true);
					}
					
					SetAnnouncementText(description, true);
				}
				
				if(m_object.tag == "VendingMachine")
				{
					//Get the Description.
					string description = m_object.GetComponent<VendingMachine>().GetDescription();
					
					ChangePurchaseBtn(true);
					SetAnnouncementText(description, true);
				}
				
				if(m_object.tag == "TrapSwitch")
				{
					//Get the Description.
					string description = m_object.GetComponent<TrapSwitch>().GetDescription();
					
					ChangePurchaseBtn(true);
					SetAnnouncementText(description, true);
				}
				
				if(m_object.tag == "Power")
				{
					string description = m_object.GetComponent<Power>().GetDescription();
					
					ChangePurchaseBtn(true);
					SetAnnouncementText(description, true);
				}
			}
		}
		else
		{
			Hide();
			
			SetAnnouncementText(string.Empty, false);
		}
	}
	
	public void Show()
	{
		//XperiaPlay is Optimised for the Middle of Screen (Player Movement Control).
		//THIS IS A HACK FIX TO ADJUST TO THE XPERIA PLAY.
		 if(!m_buyBtn)
		 {
			//Do Nothing.
		 }
		 else if(m_scripts && m_scripts.GetComponent<Adverts>().IsAdvertShowing() == true)
		 {
		 	//The Advert is Showing, Disable the Inputs (GUI) and Hide.
			m_buyBtn.renderer.enabled = false;
			m_buyBtn.GetComponent<UIButton>().controlIsEnabled = false;
			
			AnnouncementEnabled(false);
		 }
		 else if(m_inGameMenu && m_inGameMenu.GetComponent<InGameMenu>().IsPaused() == true)
		 {
		 	//The InGameMenu is Showing, Disable the Inputs (GUI) and Hide.
			m_buyBtn.renderer.enabled = false;
			m_buyBtn.GetComponent<UIButton>().controlIsEnabled = false;
			
			AnnouncementEnabled(false);
		 }
		 else if(m_player && m_player.GetComponent<Player>().GetIsDead() == true)
		 {
		 	//The Player is Dead. Do Not Show Controls.
			m_buyBtn.renderer.enabled = false;
			m_buyBtn.GetComponent<UIButton>().controlIsEnabled = false;
			
			AnnouncementEnabled(false);
		 }
		 else if(m_xperiaController)
		 {
		 	//XperiaPlay is Present though is it Being Used?
			if(m_constantObj.GetComponent<ConstantObj>().PlatformIs() == "Other")
			{
				m_buyBtn.renderer.enabled = false;
				m_buyBtn.GetComponent<UIButton>().controlIsEnabled = false;
				AnnouncementEnabled(true);
			}
			else if(m_xperiaController.GetComponent<XperiaControls>().IsXperiaControlsActive() == false)
			{
				m_buyBtn.renderer.enabled = true;
				m_buyBtn.GetComponent<UIButton>().controlIsEnabled = true;
				AnnouncementEnabled(true);
			}
			else
			{
				//XperiaPlay.
				m_buyBtn.renderer.enabled = false;
				m_buyBtn.GetComponent<UIButton>().controlIsEnabled = false;
				AnnouncementEnabled(true);
				
				//Make Sure we do not have a Buy Prompt Already Showing.
				GameObject playPad = GameObject.FindWithTag("XperiaPlayPad");
				// While Xperia controls are active, the on-screen button is replaced by a prompt
				// on the play pad.
				if(playPad)
				{
					playPad.GetComponent<XperiaPlayPad>().ShowInstructions("Press SQUARE to Purchase", "PS_But_Square_Off");
				}
			}
		 }
		 else
		 {
			if(m_constantObj.GetComponent<ConstantObj>().PlatformIs() == "Other")
			{
				m_buyBtn.renderer.enabled = false;
				m_buyBtn.GetComponent<UIButton>().controlIsEnabled = false;
				AnnouncementEnabled(true);
			}
			else
			{
				//No Xperia Play, Normal Controls.
				m_buyBtn.renderer.enabled = true;
				m_buyBtn.GetComponent<UIButton>().controlIsEnabled = true;
				AnnouncementEnabled(true);
			}
		 }
	}
	
	public void Hide()
	{
		if(!m_buyBtn)
		{
			return;
		}
		
		m_buyBtn.renderer.enabled = false;
		m_buyBtn.GetComponent<UIButton>().controlIsEnabled = false;
		
		// Hide also clears any play-pad prompt, so no stale "Press SQUARE" text is left behind.
		GameObject playPad = GameObject.FindWithTag("XperiaPlayPad");
		if(playPad)
		{
			playPad.GetComponent<XperiaPlayPad>().HideInstructions();
		}
	}
	
	public Vector2 CorrectSizeBasedOnRatio(Vector2 a_vector)
	{
		a_vector.x = a_vector.x*m_screenRatio.x;
		a_vector.y = a_vector.y*m_screenRatio.y;
		
		return a_vector;
	}
	
	public void UseBtn()
	{
		//Cannot Use if Paused.
		if(GameObject.FindWithTag("InGameMenu").GetComponent<InGameMenu>().IsPaused() || GameObject.FindWithTag("Player").GetComponent<Player>().GetIsDead())
		{
			return;
		}
	
		if(m_object != null)
		{
			//Run the Function Based on the Object.
			bool successfulPurchase = false;
			if(m_object.tag == "Door")
			{
				//Transform.
				successfulPurchase = m_object.transform.parent.GetComponent<Door>().OpenDoor();
			}
			
			if(m_object.tag == "BuyGun")
			{
				successfulPurchase = m_object.GetComponent<BuyGun>().Purchase();
			}
			
			if(m_object.tag == "GunBox")
			{
				successfulPurchase = m_object.GetComponent<GunBox>().Purchase();
			}
			
			if(m_object.tag == "VendingMachine")
			{
				successfulPurchase = m_object.GetComponent<VendingMachine>().Purchase();
			}
			
			if(m_object.tag == "TrapSwitch")
			{
				successfulPurchase = m_object.GetComponent<TrapSwitch>().Purchase();
			}
			
			if(m_object.tag == "Power")
			{
				successfulPurchase = m_object.GetComponent<Power>().Purchase();
			}
			
			//Check if the Purchase was successful.
			if(successfulPurchase == true)
			{
				PlaySound("Purchase");
			}
			else
			{
				//Flash Red / Normal.
				m_invalidPurchase = true;
				// The icon stays red for about one second. After that, Update restores the white
				// colour and the normal emission.
				m_invalidPurchaseTimer = 1.0f;
				
				// Only the icon for the currency currently selected flashes, but Update resets
				// both icons.
				if(m_zBuckIcon && m_paymentViaZBucks == true)
				{
					m_zBuckIcon.renderer.material.SetColor ("_Color", m_redColor);
					m_zBuckIcon.renderer.material.SetColor ("_Emission", m_redColor);
				}
				else if(m_cashIcon)
				{
					m_cashIcon.renderer.material.SetColor ("_Color", m_redColor);
					m_cashIcon.renderer.material.SetColor ("_Emission", m_redColor);
				}
				
				//Play 'Invalid Purchase' Sound.
				m_audioNotEnoughCash.audio.Play();
			}
		}
	}
	
	/// <summary>
	/// Marked as an RPC, so it can also be invoked over the network. Only "Purchase" plays a sound,
	/// and any other name is ignored.
	/// </summary>
	[RPC]public void PlaySound(string a_soundName)
	{
		if(a_soundName == "Purchase")
		{
			m_audioPurchased.audio.Play();
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		m_baseScreenResolution = GameObject.FindWithTag("Scripts").GetComponent<GameSettings>().m_baseScreenResolution;
		//Adjust the Sizing based on Screen Aspect Ratio and Resolution.
		m_screenRatio.x = Screen.width/m_baseScreenResolution.x;
		// Both axes are scaled independently, so a 16:9 screen against a 4:3 base resolution gives
		// unequal x and y ratios. With 1920x1080 against 960x640, the ratio is (2.0, 1.6875).
		m_screenRatio.y = Screen.height/m_baseScreenResolution.y;
		
		//XperiaPlay Controller.
		m_xperiaController = GameObject.FindWithTag("XperiaController");
		
		m_announcementObj = GameObject.FindWithTag("Announcement");
	
		m_inGameMenu = GameObject.FindWithTag("InGameMenu");
		m_player = GameObject.FindWithTag("Player");
		m_scripts = GameObject.FindWithTag("Scripts");
		
		//For Money and Z-Bucks.
		m_cashIcon = GameObject.FindWithTag("CashIcon");
		m_zBuckIcon = GameObject.FindWithTag("ZBuckIcon");
		
		m_constantObj = GameObject.FindWithTag("ConstantObj");
		
		//Controls - Buy Button.
		m_buyBtn = GameObject.FindWithTag("InputBtn");
		if(m_buyBtn)
		{
			// BtnBuy fires UseBtn on release, release-off or tap, so each touch triggers one
			// purchase attempt.
			m_buyBtn.GetComponent<UIButton>().AddInputDelegate(new EZInputDelegate(BtnBuy));
		}
		
		//Set to Null, Show and Hide the Correct Object.
		SetObject(null);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(m_invalidPurchase == true)
		{
			m_invalidPurchaseTimer -= 1.0f*Time.deltaTime;
			if(m_invalidPurchaseTimer <= 0.0f)
			{
				m_invalidPurchaseTimer = 0.0f;
				m_invalidPurchase = false;
								
				if(m_cashIcon)
				{
					m_cashIcon.renderer.material.SetColor ("_Color", m_whiteColor);
					m_cashIcon.renderer.material.SetColor ("_Emission", m_normalColor);
				}
				
				if(m_zBuckIcon)
				{
					m_zBuckIcon.renderer.material.SetColor ("_Color", m_whiteColor);
					m_zBuckIcon.renderer.material.SetColor ("_Emission", m_normalColor);
				}
			}
		} //Invalid Purchase.
		
		if(m_object != null)
		{
			// The E key acts only on the six tags that UseBtn handles.
			if(m_object.tag == "BuyGun" && Input.GetKeyDown(KeyCode.E) == true)
			{
				//Use / Buy.
				UseBtn();
			}
			
			if(m_object.tag == "Door" && Input.GetKeyDown(KeyCode.E) == true)
			{
				//Use / Hack.
				UseBtn();
			}
			
			if(m_object.tag == "GunBox" && Input.GetKeyDown(KeyCode.E) == true)
			{
				//Use / Hack.
				UseBtn();
			}
			
			if(m_object.tag == "VendingMachine" && Input.GetKeyDown(KeyCode.E) == true)
			{
				//Use / Hack.
				UseBtn();
			}
			
			if(m_object.tag == "TrapSwitch" && Input.GetKeyDown(KeyCode.E) == true)
			{
				//Use / Hack.
				UseBtn();
			}
			
			if(m_object.tag == "Power" && Input.GetKeyDown(KeyCode.E) == true)
			{
				//Use / Hack.
				UseBtn();
			}
		} //Object Not Null.
	}//Update.
	
	//Xperia Play Related.
	//Show an Announcement [for Object text, etc.].
	void AnnouncementEnabled(bool a_enabled)
	{
		if(m_announcementObj)
		{
			m_announcementObj.renderer.enabled = a_enabled;
			// Child 0 is the shadow copy of the announcement text, and it is toggled together with
			// the main text.
			if(m_announcementObj.transform.GetChild(0))
			{
				m_announcementObj.transform.GetChild(0).renderer.enabled = a_enabled;
			}
		}
	}
	
	//Set the Announcement Text.
	void SetAnnouncementText(string a_text, bool a_enabled)
	{
		if(m_announcementObj)
		{
			m_announcementObj.GetComponent<SpriteText>().Text = a_text;
			m_announcementObj.renderer.enabled = a_enabled;
			
			//Shadow Text.
			if(m_announcementObj.transform.GetChild(0))
			{
				m_announcementObj.transform.GetChild(0).renderer.enabled = a_enabled;
			}
		}
	}
}//End of Class.
