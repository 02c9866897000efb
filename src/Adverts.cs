/*
 * Shows and hides a banner advert during wave intermissions, along with a drawn placeholder
 * texture, an upsell image, a caption with a countdown and a purchase button, while play input is
 * blocked. Start caches the screen ratio and the authored caption, then sets up one of two ad
 * bindings unless the remove-adverts item is already unlocked. When it is unlocked, ShowBanner and
 * HideBanner(false) return early. ShowBanner and HideBanner toggle the shared m_advertShowing
 * flag. Update reads that flag to re-create the banner every m_refreshAdvertsTimerMax seconds, and
 * OnGUI reads it to draw the placeholder.
 */
using UnityEngine;
using System;

public class Adverts : MonoBehaviour{

	/// <summary>
	/// Selects the banner binding: true uses AdBinding and false uses AdMobBinding, in ShowBanner,
	/// HideBanner and the OnGUI placeholder branch.
	/// </summary>
	public bool m_iAdsEnabled			= true;

	private string m_adMobPubliserId	= "YOUR_ADMOB_PUBLISHER_ID";

	
	/// <summary>
	/// Set by ShowBanner and cleared by HideBanner. It gates the refresh timer in Update, all OnGUI
	/// drawing and SetWaveIntermissionTimer.
	/// </summary>
	private bool m_advertShowing		= false;
	/// <summary>
	/// Overwritten on every OnGUI pass while an advert shows, so a value set by the two receive
	/// events lasts only until the next GUI pass.
	/// </summary>
	private bool m_didAdvertLoad		= false;
	/// <summary>
	/// Placeholder texture chosen by RefreshTempAdvert. Its size and position feed the OnGUI
	/// rectangles and the AdMob banner position in ShowBanner.
	/// </summary>
	private Texture2D	m_tmpAdvert;
	private	Vector2		m_tmpAdvertSize			= new Vector2(0,0);
	private	Vector2		m_tmpAdvertPos			= new Vector2(0,0);
	
	public	bool		m_hideOnStart			= true;
	
	public bool			m_isLandscape			= true;
	
	public bool 		m_refreshAdverts		= true;
	private float		m_refreshAdvertsTimer	= 0.0f;
	/// <summary>
	/// Seconds a banner stays up before Update hides and re-creates it. The count only runs while
	/// m_refreshAdverts is true and an advert is showing.
	/// </summary>
	public float		m_refreshAdvertsTimerMax= 10.0f;

	private GameObject	m_advertUpsellObj 		= null;
	public Texture2D[] 	m_advertUpsellAds;
	
	private GameObject	m_inAppPurchases;

	private string		m_advertItemID			= "com.galderen.deadonarrival.removeadverts";
	/// <summary>
	/// m_advertTextStr holds the caption as authored in the scene, captured in Start.
	/// m_advertTextStrTmp is the prefix shown before the countdown; it is reset to the authored
	/// caption on every show and hide and can be replaced through SetAdvertText.
	/// </summary>
	private string		m_advertTextStr			= string.Empty;
	private string		m_advertTextStrTmp		= string.Empty;

	private float		m_waveIntermissionTimer = 0.0f;
	public float 		m_waveIntermissionMax	= 20.0f;
	
	private Vector2		m_baseScreenResolution;
	/// <summary>
	/// Screen size divided by the GameSettings base resolution, per axis. It stays zero until Start
	/// runs.
	/// </summary>
	private Vector2		m_screenRatio;

	/// <summary>
	/// Multiplies the pixel offsets in RefreshTempAdvert; nothing here changes it from 1.
	/// </summary>
	private float		m_density				= 1.0f;
	
	#region Util
	public bool IsAdvertShowing(){
		return m_advertShowing;
	}
	
	public float GetWaveIntermissionMax(){
		return m_waveIntermissionMax;
	}
	
	public void SetAdvertText(string a_text){
		m_advertTextStrTmp = a_text;
	}

	/// <summary>
	/// Scales each axis by the Start-time ratio. For example, with a 1280x720 base on a 960x540
	/// screen the ratio is 0.75, so (100, 40) becomes (75, 30). Before Start the ratio is zero and
	/// the result is (0, 0).
	/// </summary>
	public Vector2 CorrectSizeBasedOnRatio(Vector2 a_vector){
		a_vector.x = a_vector.x * m_screenRatio.x;
		a_vector.y = a_vector.y * m_screenRatio.y;
	
		return a_vector;
	}

	#endregion
	
	#region Set
	/// <summary>
	/// Does nothing unless an advert is showing. If the item is now unlocked, the banner is hidden
	/// with the purchase check skipped, because the checking form of HideBanner would return early
	/// for a buyer. The timer and caption are still updated afterwards.
	/// </summary>
	public void SetWaveIntermissionTimer(float a_timer){
		if( m_advertShowing == false ){
			return;	
		}
		
		GameObject constantObj = GameObject.FindWithTag("ConstantObj");
		if( constantObj ){			
			// check for upgrade to remove adverts
			if( constantObj.GetComponent<ConstantObj>().CheckItemPurchasesIsUnlocked(m_advertItemID) == true ){
				HideBanner(true);
				
				print("Remove Adverts Purchased = True (func SetWaveIntermissionTimer)");
			}
		}
		
		m_waveIntermissionTimer = a_timer;
		
		GameObject advertText	= GameObject.FindWithTag("AdvertText");
		if( advertText ){
			// The countdown rounds up. For example, max 20 and timer 7.3 give Ceil(12.7) = 13, so
			// the label only reads 0 once the timer reaches the max.
			advertText.GetComponent<SpriteText>().Text = m_advertTextStrTmp + " Next wave starting in: " + Mathf.Ceil(m_waveIntermissionMax - m_waveIntermissionTimer);
		}
	}
	#endregion
	
	#region Update/Start
	// Use this for ad initialization
	void Start () {
		print ("GAME: Start");
		
		#region Set ScreenRatios
		// Requires a Scripts-tagged object with GameSettings. The int screen width is divided by a
		// float, so the ratio keeps its fraction, e.g. 960 / 1280 = 0.75.
		m_baseScreenResolution	= GameObject.FindWithTag("Scripts").GetComponent<GameSettings>().m_baseScreenResolution;
		m_screenRatio.x			= Screen.width / m_baseScreenResolution.x;
		m_screenRatio.y			= Screen.height / m_baseScreenResolution.y;
		#endregion
		
		#region Find In-App Purchases
		m_inAppPurchases		= GameObject.FindWithTag("InAppPurchases");
		#endregion
		
		#region Set remove adsbutton colliders
		GameObject purchaseBtn	= GameObject.FindWithTag("AdvertPurchaseBtn");
		if( purchaseBtn ){
			// The purchase button starts hidden and inert; ShowBanner enables it and HideBanner
			// disables it again.
			purchaseBtn.renderer.enabled = false;
			purchaseBtn.GetComponent<UIButton>().controlIsEnabled = false;
			purchaseBtn.GetComponent<UIButton>().AddInputDelegate(AdvertPurchaseBtn);
		}
		#endregion
		#region Set Adverts Text
		GameObject advertText	= GameObject.FindWithTag("AdvertText");
		if( advertText ){
			// Caches the authored caption before anything rewrites the label, so later shows and
			// hides can restore it.
			m_advertTextStr = advertText.GetComponent<SpriteText>().Text;
		}
		#endregion
		
		#region Check for Purchase
		GameObject constantObj = GameObject.FindWithTag("ConstantObj");
		if( constantObj ){			
			// check for upgrade to remove adverts
			if( constantObj.GetComponent<ConstantObj>().CheckItemPurchasesIsUnlocked(m_advertItemID) == true ){
				// A buyer skips all ad setup, the initial hide and the upsell lookup, so
				// m_advertUpsellObj stays null for the rest of the scene.
				return;
			}
		}
		#endregion
		
		#region Set Up Adverts
		GameObject scripts = GameObject.FindWithTag("Scripts");
		// The Android branch sets nothing up; only other platforms create a banner or call
		// AdMobBinding.init.
		if( scripts.GetComponent<GameSettings>().IsAndroid() ){
		}else{
			// Init CHEETAHmobile
			if(m_iAdsEnabled){
				AdBinding.createAdBanner(false);	
			}else{					
				// Init AdMob
				AdMobBinding.init(m_adMobPubliserId);
				print ("GAME: Is iOS");
			}
		}
		// The placeholder is chosen after m_screenRatio is set, because the phone case scales by
		// m_screenRatio.x.
		RefreshTempAdvert();

		if( m_hideOnStart ){
			// Uses the purchase-checking hide; a buyer never gets here because of the earlier
			// return.
			HideBanner(false);
		}
		#endregion

		GameObject	_advertUpsell = GameObject.FindWithTag("AdvertUpsell");
		if(_advertUpsell){
			m_advertUpsellObj = _advertUpsell;
		}
		
		print ("GAME: Init Banner");
	}
	
	void RefreshAdvertUpsell(){
		if( m_advertUpsellAds.Length <= 0 ){
			return;	
		}
		
		// Range with int arguments excludes the upper bound, so adIndex runs from 0 to Length - 1.
		int adIndex = UnityEngine.Random.Range(0, m_advertUpsellAds.Length);
		
		if( m_advertUpsellObj ){
			m_advertUpsellObj.renderer.material.mainTexture = m_advertUpsellAds[adIndex];
		}
	}
	
	/// <summary>
	/// Picks the placeholder texture and its position from three cases: platform reported as Other,
	/// a tablet-width screen, or a phone. It needs a ConstantObj-tagged object whenever
	/// m_inAppPurchases was found. For tablet and phone, only the later assignments to
	/// m_tmpAdvertPos take effect: a tablet ends at y 0 and x half the width minus 234 * m_density,
	/// and a phone at y 0 and x exactly half the width. Screen.width / 2 is integer division, so a
	/// 1023-wide screen gives 511.
	/// </summary>
	void RefreshTempAdvert(){
		// get temp advert
		GameObject constantObj = GameObject.FindWithTag("ConstantObj");
		if( m_inAppPurchases ){
			if( constantObj.GetComponent<ConstantObj>().PlatformIs() == "Other" ){
				m_tmpAdvertPos.x = ((Screen.width / 2)) - (234.0f * m_density);
				m_tmpAdvertPos.y = 25.0f * m_density;
				
				m_tmpAdvert = m_inAppPurchases.GetComponent<InAppPurchases>().m_tmpTabletAdvertPC;
				
				m_tmpAdvertSize = new Vector2( m_tmpAdvert.width, m_tmpAdvert.height );
			}else if( isTablet() ){
				m_tmpAdvertPos.x = ((Screen.width / 2)) - (234.0f * m_density);
				m_tmpAdvertPos.y = 25.0f * m_density;
				
				m_tmpAdvert = m_inAppPurchases.GetComponent<InAppPurchases>().GetTempAdvertTablet();
				
				m_tmpAdvertPos.y = 0;
				m_tmpAdvertPos.x = ((Screen.width / 2)) - (234.0f * m_density);
				
				m_tmpAdvertSize = new Vector2( m_tmpAdvert.width, m_tmpAdvert.height );
				
			}else{
				m_tmpAdvertPos.x = ((Screen.width / 2)) - (160.0f * m_density);
				m_tmpAdvertPos.y = 12.5f * m_density;
				m_tmpAdvertPos.y = 0;
				m_tmpAdvertPos.x = (Screen.width / 2);
				
				// Only the phone case null-checks the texture. If none is returned, the size keeps
				// its previous value.
				m_tmpAdvert = m_inAppPurchases.GetComponent<InAppPurchases>().GetTempAdvertPhone();
				if( m_tmpAdvert != null ){
					m_tmpAdvertSize = new Vector2( m_tmpAdvert.width, m_tmpAdvert.height );	
					
					// Correct ads size not to be to big for screens smaller to 1280x720
					if( m_screenRatio.x < 1 ){
						m_tmpAdvertSize.x = m_tmpAdvertSize.x * m_screenRatio.x;
						m_tmpAdvertSize.y = m_tmpAdvertSize.y * m_screenRatio.x;
					}	
				}
			}
		}
	}
	#endregion
	
	#region Functions
	// Back to the menu, which opens the shop where Remove Adverts is sold.
	void AdvertPurchaseBtn(ref POINTER_INFO ptr){
		// Reacts to both release and tap; every other pointer event is ignored.
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ){
			// Stores a flag with value 1 for the main menu scene to read after the loading scene.
			PlayerPrefs.SetInt("MainMenuAutoMoveTo", 1);
			Application.LoadLevel("LoadingToMainMenu");
		}
	}
	
	/// <summary>
	/// Reveals the advert overlay and blocks play: it disables InputBtn, ends firing and moving on
	/// the controller and hides both thumbsticks. HideBanner reverses all of these except the
	/// controller calls. It needs a Scripts-tagged object with GameSettings, which is read after
	/// the overlay is already shown.
	/// </summary>
	public void ShowBanner ()
	{	
		GameObject constantObj = GameObject.FindWithTag("ConstantObj");
		if( constantObj ){			
			// check for upgrade to remove adverts
			if( constantObj.GetComponent<ConstantObj>().CheckItemPurchasesIsUnlocked(m_advertItemID) == true ){
				print("Remove Adverts Purchased = True (func ShowBanner)");
				return;
			}
		}
		
		GameObject scripts = GameObject.FindWithTag("Scripts");
		

		

		print ("GAME: Show Banner");
		m_advertShowing = true;

		if( m_advertUpsellObj ){
			m_advertUpsellObj.renderer.enabled = true;
		}
		
		GameObject advertBackground	= GameObject.FindWithTag("AdvertBackground");
		if( advertBackground ){
			advertBackground.renderer.enabled = true;
		}
		GameObject advertText	= GameObject.FindWithTag("AdvertText");
		if( advertText ){
			advertText.renderer.enabled = true;
			// Restores the authored caption, so any SetAdvertText prefix from an earlier wave is
			// dropped.
			m_advertTextStrTmp	= m_advertTextStr;
		}
		GameObject purchaseBtn	= GameObject.FindWithTag("AdvertPurchaseBtn");
		if( purchaseBtn ){
			purchaseBtn.renderer.enabled = true;
			purchaseBtn.GetComponent<UIButton>().controlIsEnabled = true;
		}
		
		GameObject InputBtn = GameObject.FindWithTag("InputBtn");
		if( InputBtn ){
			InputBtn.GetComponent<UIButton>().controlIsEnabled = false;
		}
		GameObject XperiaController = GameObject.FindWithTag("XperiaController");
		if( XperiaController ){
			XperiaController.GetComponent<XperiaControls>().FinishFiring();
			XperiaController.GetComponent<XperiaControls>().FinishMoving();
		}
		
		GameObject thumbRight = GameObject.FindWithTag("ThumbRight");
		if( thumbRight ){
			thumbRight.GetComponent<ThumbRight>().Hide();
		}
		GameObject thumbLeft = GameObject.FindWithTag("ThumbLeft");
		if( thumbLeft ){
			thumbLeft.GetComponent<ThumbLeft>().Hide();
		}
		
		if( scripts.GetComponent<GameSettings>().IsAndroid() ){
		}else{
			// SHOW CHEETAHmobile
			if(m_iAdsEnabled){
				AdBinding.createAdBanner(false);
				// With this binding the banner follows the current device orientation rather than
				// a fixed one.
				AdBinding.rotateToOrientation(Input.deviceOrientation);
			}else{
				// SHOW AdMob
				if( m_isLandscape ){
					if( isTablet() ){
						AdMobBinding.createBanner( AdMobBannerType.LeaderboardCentered, m_tmpAdvertPos.x, m_tmpAdvertPos.y );
					}else{
						// Shifts the centred banner left by a quarter of the placeholder width,
						// e.g. a 320-wide texture gives halfWidth 160 and an 80-pixel shift.
						// Without a placeholder there is no shift.
						float halfWidth = 0;
						if( m_tmpAdvert ){
							halfWidth = m_tmpAdvertSize.x * 0.5f;
						}
						AdMobBinding.createBanner( AdMobBannerType.BannerCentered, m_tmpAdvertPos.x - (halfWidth * 0.5f), m_tmpAdvertPos.y );	
					}
					
					// Landscape banners lock the screen to LandscapeLeft here; Update may later
					// turn it to LandscapeRight.
					AdMobBinding.rotateToOrientation( DeviceOrientation.LandscapeLeft );
					Screen.orientation = ScreenOrientation.LandscapeLeft;
				}else{
					if( iPhoneSettings.generation == iPhoneGeneration.iPad1Gen ){
						AdMobBinding.createBanner( AdMobBannerType.MediumRectangle, 0, 0 );
					}else{
						AdMobBinding.createBanner( AdMobBannerType.BannerCentered, 0, 0 );
					}
	
				}
			}
		}
	}
	
	/// <summary>
	/// Pass true when the caller already knows the item is unlocked, as SetWaveIntermissionTimer
	/// does. With false, a buyer's call returns before anything changes.
	/// </summary>
	public void HideBanner(bool a_skipInAppPurchaseCheck = false){
		if( !a_skipInAppPurchaseCheck ){		
			GameObject constantObj = GameObject.FindWithTag("ConstantObj");
			if( constantObj ){			
				// check for upgrade to remove adverts
				if( constantObj.GetComponent<ConstantObj>().CheckItemPurchasesIsUnlocked(m_advertItemID) == true ){
					print("Remove Adverts Purchased = True (func HideBanner)");
					return;
				}
			}
		}
		
		// A new placeholder and upsell image are picked on each hide, so the next show displays
		// them.
		RefreshTempAdvert();
		
		m_advertShowing = false;
		
		RefreshAdvertUpsell();
		
		if( m_advertUpsellObj ){
			m_advertUpsellObj.renderer.enabled = false;
		}
		
		GameObject advertBackground	= GameObject.FindWithTag("AdvertBackground");
		if( advertBackground ){
			advertBackground.renderer.enabled = false;
		}
		GameObject advertText	= GameObject.FindWithTag("AdvertText");
		if( advertText ){
			advertText.renderer.enabled = false;
			m_advertTextStrTmp	= m_advertTextStr;
		}
		GameObject inputBtn	= GameObject.FindWithTag("InputBtn");
		if( inputBtn ){
			inputBtn.GetComponent<UIButton>().controlIsEnabled = true;
		}
		GameObject purchaseBtn	= GameObject.FindWithTag("AdvertPurchaseBtn");
		if( purchaseBtn ){
			purchaseBtn.renderer.enabled = false;
			purchaseBtn.GetComponent<UIButton>().controlIsEnabled = false;
		}
		GameObject thumbRight = GameObject.FindWithTag("ThumbRight");
		if( thumbRight ){
			thumbRight.GetComponent<ThumbRight>().Show(false);
		}
		GameObject thumbLeft = GameObject.FindWithTag("ThumbLeft");
		if( thumbLeft ){
			thumbLeft.GetComponent<ThumbLeft>().Show();
		}
		
		// HIDE CHEETAHmobile
		if(m_iAdsEnabled){
			AdBinding.destroyAdBanner();				
		}else{				
			// HIDE AdMod
			AdMobBinding.destroyBanner();
		}

		// Restarting the count here gives each refreshed banner the full interval in Update.
		m_refreshAdvertsTimer	= 0.0f;

		print ("GAME: Hide Banner");
	}

	
	#endregion
	
	#region Update
	void Update() {
		
		// Example with max 10: once the timer passes 10 seconds, HideBanner resets it to 0 and
		// ShowBanner re-creates the banner.
		if( m_advertShowing && m_refreshAdverts ){
			m_refreshAdvertsTimer += 1.0f * Time.deltaTime;
			
			if( m_refreshAdvertsTimer > m_refreshAdvertsTimerMax ){
				HideBanner(false);
				ShowBanner();	
			}
		}
		
		// Prevents Advert showing up in a different orientation
        if ((int)Screen.orientation != (int)Input.deviceOrientation)
        {

			// The int casts compare ScreenOrientation with DeviceOrientation by value; Unity
			// numbers their portrait and landscape members alike, so a mismatch means the device
			// has turned. Only turns allowed by m_isLandscape are followed, and face-up or
			// face-down readings are ignored.
			if( m_isLandscape ){
				if( Input.deviceOrientation == DeviceOrientation.LandscapeLeft || Input.deviceOrientation == DeviceOrientation.LandscapeRight ){
					AdMobBinding.rotateToOrientation(Input.deviceOrientation);
					Screen.orientation = (ScreenOrientation)Input.deviceOrientation;		
				}
			}else{
				if( Input.deviceOrientation == DeviceOrientation.Portrait || Input.deviceOrientation == DeviceOrientation.PortraitUpsideDown ){
					AdMobBinding.rotateToOrientation(Input.deviceOrientation);
					Screen.orientation = (ScreenOrientation)Input.deviceOrientation;
				}
			}
        }
	}
	#endregion
	
	#region Alert To Do On Received
	/// <summary>
	/// Any screen at least 1000 pixels wide counts as a tablet, whatever the platform.
	/// </summary>
	bool isTablet(){
		if( Screen.width >= 1000 ){
			return true;	
		}
		
		return false;
	}

	void ReceivedAdEvent(){
		print ("GAME: Banner Active Set to True");
		m_didAdvertLoad = true;
		print( "m_tmpAdvertPos: " + m_tmpAdvertPos );
	}
	
	void FailedToReceiveAdEvent(string a_error){
		print ("GAME: Banner Active Set to False");
		print ("GAME: Error Is -> " + a_error);
		m_didAdvertLoad = false;
	}
	#endregion
	
	#region OnGUI 
	/// <summary>
	/// Draws the placeholder on each GUI pass while an advert shows, and nothing when
	/// m_inAppPurchases was not found. On the AdBinding path it draws only while
	/// AdManager.adViewIsShowing is false. Each rectangle starts 2 pixels below m_tmpAdvertPos.y
	/// and is 15 pixels taller than the texture.
	/// </summary>
	void OnGUI(){
		
		if( m_advertShowing == false ){
			return;	
		}
		
		m_didAdvertLoad = AdMobBinding.isInterstitialAdReady();

		if(m_iAdsEnabled){			
			// Chettah AD
			if( m_advertShowing == true && m_tmpAdvert && AdManager.adViewIsShowing == false ){		
				float extraWidth = m_tmpAdvertSize.x * 0.5f;
				
				float textAscent = 5.0f;
				
				textAscent = 15.0f;
		
				if( m_inAppPurchases ){
					// for wide adverts
					if( m_inAppPurchases.GetComponent<InAppPurchases>().IsAdvertPhone(m_tmpAdvert) == true ){
							// Phone placeholders are drawn twice as wide, starting one width left
							// of the position. For example, a 320x50 texture at x 480 spans x 160
							// to 800 with height 65.
							extraWidth = m_tmpAdvertSize.x;
		
						GUI.DrawTexture( new Rect( m_tmpAdvertPos.x - extraWidth, m_tmpAdvertPos.y + 2.0f, m_tmpAdvertSize.x + extraWidth, m_tmpAdvertSize.y + textAscent), m_tmpAdvert );
						
					}else{				
						// Other placeholders are 1.5 times as wide, starting a quarter width left.
						// For example, a 468-wide texture at x 300 spans x 183 to 885.
						GUI.DrawTexture( new Rect( m_tmpAdvertPos.x - (extraWidth*0.5f), m_tmpAdvertPos.y + 2.0f, m_tmpAdvertSize.x + extraWidth, m_tmpAdvertSize.y + textAscent), m_tmpAdvert );
					}
				}
			}
		}else{
			// Admob
			if( m_advertShowing == true && m_tmpAdvert ){		
				float extraWidth = m_tmpAdvertSize.x * 0.5f;
				
				float textAscent = 5.0f;
				textAscent = 15.0f;
				
				if( m_inAppPurchases ){
					// for wide adverts
					if( m_inAppPurchases.GetComponent<InAppPurchases>().IsAdvertPhone(m_tmpAdvert) == true ){
						// Both AdMob cases use the same quarter-width offset and 1.5-times width.
						GUI.DrawTexture( new Rect( m_tmpAdvertPos.x - (extraWidth*0.5f), m_tmpAdvertPos.y + 2.0f, m_tmpAdvertSize.x + extraWidth, m_tmpAdvertSize.y + textAscent), m_tmpAdvert );
					}else{				
						GUI.DrawTexture( new Rect( m_tmpAdvertPos.x - (extraWidth*0.5f), m_tmpAdvertPos.y + 2.0f, m_tmpAdvertSize.x + extraWidth, m_tmpAdvertSize.y + textAscent), m_tmpAdvert );
					}
				}
			}
		}
		
	}
	#endregion
}
