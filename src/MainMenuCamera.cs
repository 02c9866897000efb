/*
 * Runs a main-menu scene by sliding the camera sideways between preset positions and showing or
 * hiding groups of GUI objects for each menu section. Awake caches tagged scene objects, and Start
 * registers the button input delegates and hides the shop lists. Update eases the camera toward
 * m_gotoPos and runs several timers: deferred hides, periodic billing and currency checks, a
 * one-shot auto-scroll and a delayed registration with the ConstantObj. Button handlers call
 * helpers such as Play or Options, which set the target position and call ShowSection. m_menuIndex
 * records the current section and is passed on to the controls-menu object.
 */
using UnityEngine;

public class MainMenuCamera : MonoBehaviour {
	protected GameObject m_xperiaControlsMenu;
	/// <summary>
	/// Section number sent to the controls menu: 0 left, 1 play, 2 play continued, 3 leaderboards,
	/// 4 options, 5 credits, 6 instructions, 7 instructions continued. BtnRight1Input and
	/// BtnLeft2Input read it to decide the next value.
	/// </summary>
	protected int m_menuIndex;
	public Vector3 m_rightPos = new Vector3(0.0f, 0.0f, 0.0f);
	public Vector3 m_farRightPos = new Vector3(0.0f, 0.0f, 0.0f);
	public Vector3 m_leftPos = new Vector3(0.0f, 0.0f, 0.0f);
	/// <summary>
	/// Target camera position that Update moves toward. Only its x is approached; Start seeds it
	/// with the current position so the camera does not jump on the first frame.
	/// </summary>
	protected Vector3 m_gotoPos = new Vector3(0.0f, 0.0f, 0.0f);
	/// <summary>
	/// World units per second along x; at 60 fps this is about 0.3 units per frame.
	/// </summary>
	protected float m_gotoSpeed = 18.0f;
	protected bool m_init = true;
	/// <summary>
	/// z given to shown GUI objects, plus any MenuPosition offset; hidden objects go to m_posZHide
	/// instead, so shown and hidden items sit at different depths.
	/// </summary>
	protected float m_posZFocused = -0.4f;
	protected float m_posZHide = -0.3f;
	protected bool m_checkAutoScroll = true;
	/// <summary>
	/// Seconds Update waits before checking the saved auto-move request once.
	/// </summary>
	protected float m_autoScrollTimerMax = 0.75f;
	protected float m_autoScrollTimer;
	/// <summary>
	/// Starts equal to its maximum, so the first currency claim happens on the first frame with a
	/// positive deltaTime, then every 15 seconds.
	/// </summary>
	protected float m_checkTapJoyCurrencyTimer = 15.0f;
	protected float m_checkTapJoyCurrencyTimerMax = 15.0f;
	protected bool m_registerMainMenuObj = true;
	/// <summary>
	/// Update registers this object with the ConstantObj once m_registerAtMaxFrameCount exceeds
	/// this, i.e. on the eleventh Update.
	/// </summary>
	protected int m_registerMaxFrameCount = 10;
	protected int m_registerAtMaxFrameCount;
	public GameObject m_btnLevel1;
	public GameObject m_btnLevel2;
	public GameObject m_btnLevel3;
	public GameObject m_btnLeft1;
	public GameObject m_btnLeft2;
	public GameObject m_btnRight1;
	public GameObject m_instruction1;
	public GameObject m_instruction2;
	public GameObject m_instruction3;
	public GameObject m_credits;
	public GameObject m_effects;
	public GameObject m_music;
	public GameObject m_twitter;
	public GameObject m_facebook;
	public GameObject m_youtube;
	public GameObject m_register;
	public GameObject m_mainPlay;
	public GameObject m_mainInstructions;
	public GameObject m_mainOptions;
	public GameObject m_mainCredits;
	public GameObject m_gunsContainer;
	public GameObject m_purchasesContainer;
	public GameObject m_buyZBucks;
	public GameObject m_restoreTransactions;
	public GameObject m_optionsContainer;
	public GameObject m_constantObj;
	protected GameObject m_gameCenterObj;
	public GameObject m_leaderboardsBtn;
	public GameObject m_leaderboardsContainer;
	public GameObject m_highScoresList;
	public GameObject m_openFeintBtn;
	public GameObject m_zBucksTotal;
	public GameObject m_inAppPurchases;
	/// <summary>
	/// Set by HideScrollLists; while true, Update counts down m_scrollListTimer and then turns off
	/// the guns and purchases containers.
	/// </summary>
	protected bool m_hideScrollLists;
	protected bool m_hideHighScoresList = false;
	/// <summary>
	/// Countdown shared by both hide flags, so calling either hide helper restarts it. While both
	/// flags are set, it is decremented twice in the same frame.
	/// </summary>
	protected float m_scrollListTimer;
	protected float m_testBillingSupportTimerMax = 15.0f;
	/// <summary>
	/// Starts at 14 against a maximum of 15, so the first billing check runs about one second after
	/// the menu opens.
	/// </summary>
	protected float m_testBillingSupportTimer = 14;	
	
	/// <summary>
	/// Lets other code aim the camera at any position; Update then slides only the x coordinate
	/// toward it.
	/// </summary>
	public void SetGotoPos(Vector3 a_gotoPos)
	{
		m_gotoPos = a_gotoPos;
	}
	
	public void GoRight()
	{
		m_gotoPos = m_rightPos;
	}
	
	public void GoRightMore()
	{
		m_gotoPos = m_farRightPos;
	}

	public void GoLeft()
	{
		m_gotoPos = m_leftPos;
	}
	
	/// <summary>
	/// Defers the hide by 0.2 seconds rather than hiding now; Update does the actual
	/// EnableGUI(false) calls when the timer drops below zero.
	/// </summary>
	void HideScrollLists()
	{
		m_hideScrollLists = true;
		m_scrollListTimer = 0.2f;
	}

	void HideHighScoresList()
	{
		m_hideHighScoresList = true;
		m_scrollListTimer = 0.2f;
	}
		
	/// <summary>
	/// Runs before Start, so the cached m_inAppPurchases, m_constantObj and m_gameCenterObj are
	/// ready before any button delegate or Update uses them.
	/// </summary>
	void Awake()
	{
		//Pass the openfeint button to the OpenFeintDOA script so it can be accessed dynamically
		GameObject openfeintObj = GameObject.FindWithTag("OpenfeintObj");
		// The button is handed over, then the delegate is applied and the material set, in that
		// order, so the receiver already holds the button when ApplyDelegate runs.
		if(openfeintObj && m_openFeintBtn)
		{
			openfeintObj.GetComponent<OpenFeintDOA>().m_openFeintBtn = m_openFeintBtn;
			openfeintObj.GetComponent<OpenFeintDOA>().ApplyDelegate();
			openfeintObj.GetComponent<OpenFeintDOA>().UseGameCenterMaterial();
		}
		
		//Pass the m_zBucksTotal to the ConstantObj since it is affected by the zbuck totals
		GameObject constantObj = GameObject.FindWithTag("ConstantObj");
		if(constantObj && m_zBucksTotal)
		{
			constantObj.GetComponent<ConstantObj>().m_zBucksTotalObj = m_zBucksTotal;
		}
		
		// These assignments replace any inspector value for m_inAppPurchases and m_constantObj,
		// leaving null if no object carries the tag.
		m_inAppPurchases = GameObject.FindWithTag("InAppPurchases");
		m_constantObj = GameObject.FindWithTag("ConstantObj");
		m_gameCenterObj = GameObject.FindWithTag("GameCenterObj");
	}
	
	// Use this for initialization
	void Start () {
		Screen.showCursor = true;
		
		// Seeds the target with the current position so Update sees no difference and leaves the
		// camera still until a button changes it.
		m_gotoPos = transform.position;
		
		// Each registration is skipped when the inspector field is empty, so a scene may omit any
		// button.
		if(m_btnLevel1)
		{
			m_btnLevel1.GetComponent<UIButton>().AddInputDelegate(BtnLevel1Input);
		}
		
		if(m_btnLevel2)
		{
			m_btnLevel2.GetComponent<UIButton>().AddInputDelegate(BtnLevel2Input);
		}

		if(m_btnLevel3)
		{
			m_btnLevel3.GetComponent<UIButton>().AddInputDelegate(BtnLevel3Input);
		}
		
		if(m_btnLeft1)
		{
			m_btnLeft1.GetComponent<UIButton>().AddInputDelegate(BtnLeft1Input);
		}
		
		if(m_btnLeft2)
		{
			m_btnLeft2.GetComponent<UIButton>().AddInputDelegate(BtnLeft2Input);
		}
		
		if(m_btnRight1)
		{
			m_btnRight1.GetComponent<UIButton>().AddInputDelegate(BtnRight1Input);
		}
		
		if(m_buyZBucks)
		{
			// The buy button reuses the right-arrow handler, so it moves to the far-right position
			// and advances m_menuIndex exactly as m_btnRight1 does.
			m_buyZBucks.GetComponent<UIButton>().AddInputDelegate(BtnRight1Input);
		}
		
		if(m_mainPlay)
		{
			m_mainPlay.GetComponent<UIButton>().AddInputDelegate(BtnMainPlayInput);
		}
		
		if(m_mainInstructions)
		{
			m_mainInstructions.GetComponent<UIButton>().AddInputDelegate(BtnMainInstructionsInput);
		}
		
		if(m_mainOptions)
		{
			m_mainOptions.GetComponent<UIButton>().AddInputDelegate(BtnMainOptionsInput);
		}
		
		if(m_mainCredits)
		{
			m_mainCredits.GetComponent<UIButton>().AddInputDelegate(BtnMainCreditsInput);
		}
		
		if(m_twitter)
		{
			m_twitter.GetComponent<UIButton>().AddInputDelegate(BtnTwitter);
		}
		
		if(m_facebook)
		{
			m_facebook.GetComponent<UIButton>().AddInputDelegate(BtnFacebook);
		}
		
		if(m_youtube)
		{
			m_youtube.GetComponent<UIButton>().AddInputDelegate(BtnYoutube);
		}
		
		if(m_register)
		{
			m_register.GetComponent<UIButton>().AddInputDelegate(BtnRegister);
		}
		
		if(m_leaderboardsBtn)
		{
			m_leaderboardsBtn.GetComponent<UIButton>().AddInputDelegate(BtnLeaderboardsInput);
		}
		
		if(m_restoreTransactions)
		{
			m_restoreTransactions.GetComponent<UIButton>().AddInputDelegate(BtnRestoreTransactions);
		}
		
		//Need to turn off the gun gui
		EnableGUI(m_gunsContainer, false);
		
		//Turn off the purchasable gui
		EnableGUI(m_purchasesContainer, false);
		
		//Turn off the upgradable & purchasable scroll lists
		HideScrollLists();
		
		// Refreshes the currency display now that Awake has given the ConstantObj the
		// m_zBucksTotal object.
		GameObject constantObj = GameObject.FindWithTag("ConstantObj");
		if(constantObj)
		{
			constantObj.GetComponent<ConstantObj>().UpdateZBucks();
		}
		
		//Find the XperiaControlsMenu script
		m_xperiaControlsMenu = GameObject.FindWithTag("XperiaController");		
		
		//Every time we run this menu, ask the user to review the app
		EtceteraBinding.askForReview(3, 24, "Dead on Arrival",  "It would be great if you could take a minute to rate DOA on the app store. Thanks - the Undead", "http://itunes.apple.com/us/app/example-game/id000000000?mt=8");
	}
	
	void BtnRestoreTransactions(ref POINTER_INFO ptr)
	{
		// Like every button handler here, it reacts to TAP, RELEASE and RELEASE_OUTSIDE, so a
		// press that slides off the button still counts. It dereferences m_inAppPurchases, which
		// comes from the tag lookup in Awake.
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ||
		    ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OUTSIDE ||
		    ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE )
		{
			m_inAppPurchases.GetComponent<InAppPurchases>().RestoreTransactions();
		}
	}	
	
	void BtnRegister(ref POINTER_INFO ptr)
	{
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ||
		    ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OUTSIDE ||
		    ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE )
		{
			Application.OpenURL("http://www.game.example");
		}
	}

	void BtnTwitter(ref POINTER_INFO ptr)
	{
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ||
		    ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OUTSIDE ||
		    ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE )
		{
			Application.OpenURL("http://twitter.com/examplestudio");
		}
	}

	void BtnFacebook(ref POINTER_INFO ptr)
	{
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ||
		    ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OUTSIDE ||
		    ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE )
		{
			Application.OpenURL("http://www.facebook.com/ExampleGame");
		}
	}

	void BtnYoutube(ref POINTER_INFO ptr)
	{
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ||
		    ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OUTSIDE ||
		    ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE )
		{
			Application.OpenURL("http://www.youtube.com/examplestudio");
		}
	}
	
	void BtnMainPlayInput(ref POINTER_INFO ptr)
	{
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ||
		    ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OUTSIDE ||
		    ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE )
		{
			// Play moves the camera and shows section 0; the index is then set to 1, so the right
			// arrow can later advance it to 2.
			Play();
			
			//Set the Xperia Controls Menu stuff
			m_menuIndex = 1;
			
			if(m_xperiaControlsMenu && m_xperiaControlsMenu.GetComponent<XperiaControlsMenu>())
			{
				m_xperiaControlsMenu.GetComponent<XperiaControlsMenu>().SetCurrentMenu(m_menuIndex);
			}
		}
	}	

	void BtnMainInstructionsInput(ref POINTER_INFO ptr)
	{
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ||
		    ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OUTSIDE ||
		    ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE )
		{
			Instructions();
			
			//Set the Xperia Controls Menu stuff
			m_menuIndex = 6;
			
			if(m_xperiaControlsMenu && m_xperiaControlsMenu.GetComponent<XperiaControlsMenu>())
			{
				m_xperiaControlsMenu.GetComponent<XperiaControlsMenu>().SetCurrentMenu(m_menuIndex);
			}
		}
	}	

	void BtnMainOptionsInput(ref POINTER_INFO ptr)
	{
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ||
		    ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OUTSIDE ||
		    ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE )
		{
			Options();
			
			//Set the Xperia Controls Menu stuff
			m_menuIndex = 4;
			
			if(m_xperiaControlsMenu && m_xperiaControlsMenu.GetComponent<XperiaControlsMenu>())
			{
				m_xperiaControlsMenu.GetComponent<XperiaControlsMenu>().SetCurrentMenu(m_menuIndex);
			}
		}
	}	

	void BtnMainCreditsInput(ref POINTER_INFO ptr)
	{
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ||
		    ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OUTSIDE ||
		    ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE )
		{
			Credits();
			
			//Set the Xperia Controls Menu stuff
			m_menuIndex = 5;
			
			if(m_xperiaControlsMenu && m_xperiaControlsMenu.GetComponent<XperiaControlsMenu>())
			{
				m_xperiaControlsMenu.GetComponent<XperiaControlsMenu>().SetCurrentMenu(m_menuIndex);
			}
		}
	}
	
	/// <summary>
	/// The internet check runs only when a ConstantObj exists. Without one, the leaderboards open
	/// anyway; with one but no connection, a five-second notice is shown and nothing else changes.
	/// </summary>
	void BtnLeaderboardsInput(ref POINTER_INFO ptr)
	{
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ||
		    ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OUTSIDE ||
		    ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE )
		{
			//Check for internet connection
			GameObject constObj = GameObject.FindWithTag("ConstantObj");
			if(constObj)
			{
				constObj.GetComponent<ConstantObj>().RefreshCheckInternetConnection();
				if(!constObj.GetComponent<ConstantObj>().IsConnectedToInternet())
				{
					GameObject notificationObj = GameObject.FindWithTag("NotificationObj");
					if(notificationObj)
					{
						notificationObj.GetComponent<NotificationObj>().SetText("Online Leader Boards requires an internet connection");
						notificationObj.GetComponent<NotificationObj>().Display(true,5.0f);
					}
					
					return;
				}
			}

			//Set the Xperia Controls Menu stuff
			Leaderboards();
			m_menuIndex = 3;
			
			if(m_xperiaControlsMenu && m_xperiaControlsMenu.GetComponent<XperiaControlsMenu>())
			{
				m_xperiaControlsMenu.GetComponent<XperiaControlsMenu>().SetCurrentMenu(m_menuIndex);
			}
		}
	}	

	void BtnLevel1Input(ref POINTER_INFO ptr)
	{
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ||
		    ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OUTSIDE ||
		    ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE )
		{
			Level1();
		}
	}
	
	void BtnLevel2Input(ref POINTER_INFO ptr)
	{
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ||
		    ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OUTSIDE ||
		    ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE )
		{
			Level2();
		}
	}

	void BtnLevel3Input(ref POINTER_INFO ptr)
	{
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ||
		    ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OUTSIDE ||
		    ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE )
		{
			// The third level button loads the tutorial, choosing the first-generation iPad
			// loading scene on that device.
			LevelTutorial();
		}
	}
	
	void BtnLeft1Input(ref POINTER_INFO ptr)
	{
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ||
		    ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OUTSIDE ||
		    ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE )
		{
			GoLeft();
			
			//Set the Xperia Controls Menu stuff
			m_menuIndex = 0;
			
			if(m_xperiaControlsMenu && m_xperiaControlsMenu.GetComponent<XperiaControlsMenu>())
			{
				m_xperiaControlsMenu.GetComponent<XperiaControlsMenu>().SetCurrentMenu(m_menuIndex);
			}
		}
	}

	void BtnLeft2Input(ref POINTER_INFO ptr)
	{
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ||
		    ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OUTSIDE ||
		    ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE )
		{
			// Always returns to the near-right position, but the index steps back only from the
			// continued pages: 2 to 1 and 7 to 6. Other values stay unchanged.
			GoRight();
			
			//Set the Xperia Controls Menu stuff
			if(m_menuIndex == 2)
			{
				m_menuIndex = 1;
			
				if(m_xperiaControlsMenu && m_xperiaControlsMenu.GetComponent<XperiaControlsMenu>())
				{
					m_xperiaControlsMenu.GetComponent<XperiaControlsMenu>().SetCurrentMenu(m_menuIndex);
				}
			}
			else if(m_menuIndex == 7)
			{
				m_menuIndex = 6;
			
				if(m_xperiaControlsMenu && m_xperiaControlsMenu.GetComponent<XperiaControlsMenu>())
				{
					m_xperiaControlsMenu.GetComponent<XperiaControlsMenu>().SetCurrentMenu(m_menuIndex);
				}
			}
		}
	}

	void BtnRight1Input(ref POINTER_INFO ptr)
	{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ||
		   ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OUTSIDE ||
		   ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE )
		{
			// From 1 the index moves to 2, and from 6 it moves to 7. Any other value is left as
			// is, but the camera still moves far right.
			if(m_menuIndex == 1)
			{
				m_menuIndex = 2;
		
				//Set the Xperia Controls Menu stuff
				if(m_xperiaControlsMenu && m_xperiaControlsMenu.GetComponent<XperiaControlsMenu>())
				{
					m_xperiaControlsMenu.GetComponent<XperiaControlsMenu>().SetCurrentMenu(m_menuIndex);
				}
			}
			else if(m_menuIndex == 6)
			{
				//Some platforms have no in-app purchases enabled
				GameObject constantObj = GameObject.FindWithTag("ConstantObj");
				// On the "Other" platform the early return skips both the index change and
				// GoRightMore, so the camera stays where it is.
				if(constantObj && constantObj.GetComponent<ConstantObj>().PlatformIs() == "Other")
				{
					//Send a notification over
					GameObject notificationObj = GameObject.FindWithTag("NotificationObj");
					if(notificationObj)
					{
						notificationObj.GetComponent<NotificationObj>().SetText("Purchases are not supported in this version");
		        		notificationObj.GetComponent<NotificationObj>().Display(true, 5.0f);
					}
					
					return;
				}
				
				m_menuIndex = 7;
		
				//Set the Xperia Controls Menu stuff
				if(m_xperiaControlsMenu && m_xperiaControlsMenu.GetComponent<XperiaControlsMenu>())
				{
					m_xperiaControlsMenu.GetComponent<XperiaControlsMenu>().SetCurrentMenu(m_menuIndex);
				}
			}
			
			GoRightMore();			
		}
	}
	
	// Update is called once per frame
	void Update () {
		//This needs to be run once
		if(m_init)
		{
			// Retried each frame until m_constantObj is set; m_init is cleared only after
			// RestoreZBucks has run once.
			if(m_constantObj)
			{
				m_constantObj.GetComponent<ConstantObj>().RestoreZBucks();
				m_init = false;
			}
		}
		
		//Periodically check if in-app purchases are enabled
		if(m_inAppPurchases)
		{
			// The timer keeps running without a connection; each time it passes 15 s it resets,
			// and the check is only made if the ConstantObj reports a connection.
			m_testBillingSupportTimer += 1 * Time.deltaTime;
			if(m_testBillingSupportTimer > m_testBillingSupportTimerMax)
			{
				if(m_constantObj && m_constantObj.GetComponent<ConstantObj>().IsConnectedToInternet())
				{
					m_inAppPurchases.GetComponent<InAppPurchases>().CheckInAppPurchasesEnabled();
				}
				
				m_testBillingSupportTimer = 0.0f;
			}
		}
		
		m_checkTapJoyCurrencyTimer += 1 * Time.deltaTime;
		if(m_checkTapJoyCurrencyTimer > m_checkTapJoyCurrencyTimerMax)
		{
			// The controller is looked up by tag on each 15-second tick, so one created after the
			// menu loads is still found.
			GameObject tapJoyController = GameObject.FindWithTag("TapJoyController");
			if(tapJoyController)
			{
				tapJoyController.GetComponent<TapJoyController>().ClaimTapJoyCurrency();
			}
			
			m_checkTapJoyCurrencyTimer = 0;
		}
		
		if(m_gotoPos != transform.position)
		{
			bool movingLeft = false;
			// Fixed-speed step, not an ease. Example: x = 9.9, target 10, step 0.288 gives 10.188,
			// which the overshoot check below clamps to 10.
			float deltaPos = m_gotoSpeed * Time.deltaTime;
			//Check if we're going left
			if(m_gotoPos.x < transform.position.x)
			{
				deltaPos = deltaPos * -1.0f;
				movingLeft = true;
			}
			
			//Adjust the x pos
			Vector3 newPos = transform.position;
			newPos.x = newPos.x + (deltaPos);
			
			//Check if we went over
			if(movingLeft)
			{
				if(newPos.x < m_gotoPos.x)
				{
					newPos.x = m_gotoPos.x;
				}
			}
			else
			{
				if(newPos.x > m_gotoPos.x)
				{
					newPos.x = m_gotoPos.x;
				}
			}
			
			transform.position = newPos;
		}
		
		// RepositionRadioBtns is called on every frame of the countdown, not just when it expires,
		// and it needs m_optionsContainer to carry an OptionsController.
		if(m_hideScrollLists)
		{
			m_scrollListTimer -= 1 * Time.deltaTime;
			if(m_scrollListTimer < 0)
			{
				EnableGUI(m_gunsContainer, false);
				EnableGUI(m_purchasesContainer, false);
				m_hideScrollLists = false;
			}
			
			//Call Reposition for the radio buttons
			if(m_optionsContainer)
			{
				m_optionsContainer.GetComponent<OptionsController>().RepositionRadioBtns();
			}
		}
		
		if(m_checkAutoScroll)
		{
			m_autoScrollTimer += 1 * Time.deltaTime;
			if(m_autoScrollTimer > m_autoScrollTimerMax)
			{
				// The saved key is read and deleted only when m_buyZBucks is assigned. A value of
				// 1 sends a synthetic RELEASE to the instructions button, which
				// BtnMainInstructionsInput accepts. After the first check, m_checkAutoScroll stays
				// false, so this never runs again.
				if(PlayerPrefs.HasKey("MainMenuAutoMoveTo") && m_buyZBucks)
				{
					if(PlayerPrefs.GetInt("MainMenuAutoMoveTo") == 1)
					{
						POINTER_INFO ptr = new POINTER_INFO();
						ptr.evt = POINTER_INFO.INPUT_EVENT.RELEASE;
						// m_mainInstructions must be assigned here, since the check above only
						// tests m_buyZBucks.
						ptr.targetObj = m_mainInstructions.GetComponent<UIButton>();
						m_mainInstructions.GetComponent<UIButton>().OnInput(ptr);
					}
					
					PlayerPrefs.DeleteKey("MainMenuAutoMoveTo");
				}
				
				m_checkAutoScroll = false;
			}
		}
	
		if(m_hideHighScoresList)
		{
			m_scrollListTimer -= 1 * Time.deltaTime;
			if(m_scrollListTimer < 0)
			{
				EnableGUI(m_leaderboardsContainer, false);
				m_hideHighScoresList = false;
			}
		}
		
		if(m_registerMainMenuObj)
		{
			// Counts frames, not seconds, before handing this gameObject to the ConstantObj. If no
			// ConstantObj is found, the flag is still cleared and the handoff is not retried.
			m_registerAtMaxFrameCount++;
			if(m_registerAtMaxFrameCount > m_registerMaxFrameCount)
			{
				GameObject constantObj = GameObject.FindWithTag("ConstantObj");
				if(constantObj)
				{
					constantObj.GetComponent<ConstantObj>().SetMainMenuObj(gameObject);
				}
				
				m_registerMainMenuObj = false;
			}
		}
	}
	
	//Helper functions
	void Play()
	{
		GoRight();
		ShowSection(0);
	}
	
	void Instructions()
	{
		GoRight();
		ShowSection(1);
	}
	
	void InstructionsContinued()
	{
		GoRightMore();
	}

	void Options()
	{
		GoRight();
		ShowSection(2);
	}
	
	void Credits()
	{
		GoRight();
		ShowSection(3);
	}
	
	void Leaderboards()
	{
		GoRight();
		ShowSection(4);
	}

	void Level1()
	{
		// Picks the loading scene by device generation: the iPad-specific scene on
		// first-generation iPads and the general one everywhere else.
		if(iPhoneSettings.generation == iPhoneGeneration.iPad1Gen)
		{
			Application.LoadLevel("LoadingiPad");
		}
		else
		{
			Application.LoadLevel("Loading");
		}
	}
	
	void Level2()
	{
	}
	
	void LevelTutorial()
	{
		if(iPhoneSettings.generation == iPhoneGeneration.iPad1Gen)
		{
			Application.LoadLevel("LoadingTutorialiPad");
		}
		else
		{
			Application.LoadLevel("LoadingTutorial");
		}
	}
	
	/// <summary>
	/// Accepts 0 to 4; any other value matches no case and changes nothing. Each case sets every
	/// managed object, so switching sections needs no memory of the previous one.
	/// m_optionsContainer must be assigned, because every case calls it without a null check.
	/// </summary>
	void ShowSection(int a_showSection)
	{
		switch(a_showSection)
		{
		case 0:
			EnableGUI(m_btnRight1, true);
			EnableGUI(m_btnLeft2, true);
			EnableGUI(m_btnLevel1, true);
			EnableGUI(m_btnLevel2, true);
			EnableGUI(m_btnLevel3, true);
			EnableGUI(m_gunsContainer, false);
			EnableGUI(m_purchasesContainer, false);
			EnableGUI(m_restoreTransactions, false);
			HideScrollLists();
			EnableGUI(m_credits, false);
			EnableGUI(m_effects, false);
			EnableGUI(m_music, false);
			EnableGUI(m_twitter, false);
			EnableGUI(m_facebook, false);
			EnableGUI(m_youtube, false);
			EnableGUI(m_register, false);
			m_optionsContainer.GetComponent<OptionsController>().EnableGUI(false);
			// The leaderboards container is hidden at once here, and HideHighScoresList then hides
			// it again when the shared timer runs out.
			EnableGUI(m_leaderboardsContainer, false);
			HideHighScoresList();
			break;
		case 1:		
			EnableGUI(m_btnRight1, false);
			EnableGUI(m_btnLeft2, true);
			EnableGUI(m_btnLevel1, false);
			EnableGUI(m_btnLevel2, false);
			EnableGUI(m_btnLevel3, false);
			// This section turns the guns and purchases containers on without calling
			// HideScrollLists. A hide still pending from another section within 0.2 s would turn
			// them off again when its timer expires.
			EnableGUI(m_gunsContainer, true);
			EnableGUI(m_purchasesContainer, true);
			EnableGUI(m_restoreTransactions, true);
			EnableGUI(m_credits, false);
			EnableGUI(m_effects, false);
			EnableGUI(m_music, false);
			EnableGUI(m_twitter, false);
			EnableGUI(m_facebook, false);
			EnableGUI(m_youtube, false);
			EnableGUI(m_register, false);
			m_optionsContainer.GetComponent<OptionsController>().EnableGUI(false);
			EnableGUI(m_leaderboardsContainer, false);
			HideHighScoresList();
			break;
		case 2:
			EnableGUI(m_btnRight1, false);
			EnableGUI(m_btnLeft2, false);
			EnableGUI(m_btnLevel1, false);
			EnableGUI(m_btnLevel2, false);
			EnableGUI(m_btnLevel3, false);
			EnableGUI(m_gunsContainer, false);
			EnableGUI(m_purchasesContainer, false);
			EnableGUI(m_restoreTransactions, false);
			HideScrollLists();
			EnableGUI(m_credits, false);
			EnableGUI(m_effects, true);
			EnableGUI(m_music, true);
			EnableGUI(m_twitter, true);
			EnableGUI(m_facebook, true);
			EnableGUI(m_youtube, true);
			EnableGUI(m_register, true);
			m_optionsContainer.GetComponent<OptionsController>().EnableGUI(true);
			EnableGUI(m_leaderboardsContainer, false);
			HideHighScoresList();
			break;
		case 3:
			EnableGUI(m_btnRight1, false);
			EnableGUI(m_btnLeft2, false);
			EnableGUI(m_btnLevel1, false);
			EnableGUI(m_btnLevel2, false);
			EnableGUI(m_btnLevel3, false);
			EnableGUI(m_gunsContainer, false);
			EnableGUI(m_purchasesContainer, false);
			EnableGUI(m_restoreTransactions, false);
			HideScrollLists();
			EnableGUI(m_credits, true);
			EnableGUI(m_effects, false);
			EnableGUI(m_music, false);
			EnableGUI(m_twitter, false);
			EnableGUI(m_facebook, false);
			EnableGUI(m_youtube, false);
			EnableGUI(m_register, false);
			m_optionsContainer.GetComponent<OptionsController>().EnableGUI(false);
			EnableGUI(m_leaderboardsContainer, false);
			HideHighScoresList();
			break;
		case 4:
			EnableGUI(m_btnRight1, false);
			EnableGUI(m_btnLeft2, false);
			EnableGUI(m_btnLevel1, false);
			EnableGUI(m_btnLevel2, false);
			EnableGUI(m_btnLevel3, false);
			EnableGUI(m_gunsContainer, false);
			EnableGUI(m_purchasesContainer, false);
			EnableGUI(m_restoreTransactions, false);
			HideScrollLists();
			EnableGUI(m_credits, false);
			EnableGUI(m_effects, false);
			EnableGUI(m_music, false);
			EnableGUI(m_twitter, false);
			EnableGUI(m_facebook, false);
			EnableGUI(m_youtube, false);
			EnableGUI(m_register, false);
			m_optionsContainer.GetComponent<OptionsController>().EnableGUI(false);
			
			// The list load starts as a coroutine, so the container below is shown before loading
			// finishes. This case does not set the deferred leaderboard hide.
			StartCoroutine(m_highScoresList.GetComponent<ListHighScores>().Load(1));
			
			EnableGUI(m_leaderboardsContainer, true);
			break;
		}
	}
	
	/// <summary>
	/// Re-applies the shown state to the object and all its descendants, restoring the focused z
	/// and any MenuPosition offset.
	/// </summary>
	public void Reposition(GameObject a_obj)
	{
		EnableGUI(a_obj, true);
	}
	
	/// <summary>
	/// Missing objects are ignored. The object is moved in depth, its renderer and any known UI
	/// controls are toggled, and then every descendant is handled the same way, depth first.
	/// </summary>
	void EnableGUI(GameObject a_object, bool a_enable)
	{
		if(!a_object)
		{
			return;
		}
		
		//Adjust the z pos based on enabled
		if(a_enable)
		{
			Vector3 pos = a_object.transform.position;
			pos.z = m_posZFocused;
			
			//Check if there is an offset
			if(a_object.GetComponent<MenuPosition>())
			{
				// The offset is added to the focused z only; hidden objects all go to the same z.
				pos.z += a_object.GetComponent<MenuPosition>().m_posZOffset;
			}
			
			a_object.transform.position = pos;
		}
		else
		{
			Vector3 pos = a_object.transform.position;
			pos.z = m_posZHide;
			a_object.transform.position = pos;
		}
		
		//Turn on the renderer
		if(a_object.renderer)
		{
			a_object.renderer.enabled = a_enable;
		}
		
		//Turn on the Text
		if(a_object.GetComponent<UITextField>())
		{
			a_object.GetComponent<UITextField>().controlIsEnabled = a_enable;
		}
		
		//Turn on the Button
		if(a_object.GetComponent<UIButton>())
		{
			a_object.GetComponent<UIButton>().controlIsEnabled = a_enable;
		}
		
		//Turn on the Radio Buttons
		if(a_object.GetComponent<UIRadioBtn>())
		{
			a_object.GetComponent<UIRadioBtn>().controlIsEnabled = a_enable;
		}
		
		//Turn on the scroll lists
		if(a_object.GetComponent<UIScrollList>())
		{
			a_object.GetComponent<UIScrollList>().controlIsEnabled = a_enable;
		}
		
		//Tell the upgrade buttons to be enabled/disabled
		if(a_object.GetComponent<ListItemUpgradeBtn>())
		{
			a_object.GetComponent<ListItemUpgradeBtn>().SetActive(a_enable);
		}
		
		//Check for purchase rendered icons
		if(a_object.tag == "PurchasedIcon")
		{
			// Tagged purchase icons get an extra 0.2 added to z on both show and hide.
			Vector3 pos = a_object.transform.position;
			pos.z += 0.2f;
			a_object.transform.position = pos;
		}
		
		//Update all the children's enable gui
		bool keepLooping = true;
		int count = 0;
		// Walks children by index until childCount is reached. Each child recurses, so the whole
		// subtree under a_object takes the same enabled state.
		while(keepLooping)
		{
			if(count >= a_object.transform.childCount)
			{
				break;
			}
			
			GameObject childObj = a_object.transform.GetChild(count).gameObject;
			if(!childObj)
			{
				keepLooping = false;
				break;
			}
			
			//Call this function again with the new object
			EnableGUI(childObj, a_enable);
			
			count++;
		}
	}
}
