/*
 * Runs a chain of full-screen tutorial pages. TutorialStatus picks a texture for a topic or step
 * and shows the overlay. Each dismissal, from the Next button or the clear button, calls
 * HideTutorial, which moves a topic to its next step (for example "door" to "door.1" to "door.2")
 * or closes the overlay after the last step. SetTutorialActive switches all overlay elements
 * together, swaps the on-screen thumbs and asks InGameMenu to pause. Update handles start-up
 * hiding, the one-off "finish" page after 17 dismissals, the "moveon" reminder and the delayed
 * thumb decision.
 */
using UnityEngine;
using System.Collections;

public class TutorialController : MonoBehaviour 
{
	private bool m_tutorialActive = false;
	public GameObject m_background = null;
	public GameObject m_text = null;
	public GameObject m_next = null;
	private int m_tutorialCameraIndex = 0;
	
	private bool m_init = false;
	
	private GameObject m_xperiaController = null;
	private GameObject m_thumbRight = null;
	private GameObject m_thumbLeft = null;
	
	private GameObject m_tutorialImage = null;		
	public GameObject m_tutorialContinueBtn = null;
	
	/// <summary>
	/// Counts Update frames while m_checkShow is set. It is never reset, so only the first deferred
	/// thumb check waits several frames.
	/// </summary>
	private int m_checkShowFrameCount = 0;
	private int m_checkShowFrameCountMax = 2;
	private bool m_checkShow = false;
	
	private string m_tutorialStatus = string.Empty;
	
	/// <summary>
	/// Incremented by every HideTutorial call, including step pages, not just by finished topics.
	/// </summary>
	private int m_allTutorialScreensCount = 0;
	private bool m_showLastTutorialScreen = true;	
	
	/// <summary>
	/// Topics recorded here can't be shown again. Only "intro" and "init" are added, so every other
	/// topic and step can repeat.
	/// </summary>
	private ArrayList m_tutorialStatusStrings = new ArrayList();
	
	public Texture2D[] m_tutorialImageTextures = null;
	
	private float m_reminderToMoveOnTimer = 0.0f;
	/// <summary>
	/// Seconds of unpaused, living, advert-free play after the finish page before the "moveon" page
	/// appears; 300 is five minutes.
	/// </summary>
	public float m_reminderToMoveOnTimerMax = 300.0f;
	private bool m_reminderToMoveOnShown = false;
	
	private GameObject m_scripts = null;
	private GameObject m_inGameMenu = null;
	private GameObject m_player = null;
	private GameObject m_constantObj = null;
	
	public bool IsActive()
	{
		return m_tutorialActive;
	}
	
	void SetTutorialActive(bool a_value)
	{
		// The cursor is visible exactly while the overlay is.
		Screen.showCursor = a_value;
		
		m_tutorialActive = a_value;
		
		// Tutorial background
		if( m_background )
			m_background.renderer.enabled = m_tutorialActive;
		
		if( m_tutorialImage )
			m_tutorialImage.renderer.enabled = m_tutorialActive;
		
		if( m_text )
			m_text.renderer.enabled = m_tutorialActive;
		
		if( m_next )
		{
			m_next.GetComponent<UIButton>().controlIsEnabled = m_tutorialActive;
			m_next.renderer.enabled = m_tutorialActive;
			m_next.transform.GetChild(0).gameObject.transform.renderer.enabled = m_tutorialActive;
		}
		
		if( m_tutorialContinueBtn )
			m_tutorialContinueBtn.GetComponent<TutorialButtonClear>().SetActive(m_tutorialActive);
		
		// Thumb positions
		if( m_thumbRight && m_thumbLeft )
		{
			// Showing hides both thumbs at once. Hiding defers to Update when an
			// XperiaController-tagged object exists, so that object's controls state decides which
			// thumbs come back.
			if( a_value )
			{
				m_thumbRight.GetComponent<ThumbRight>().Hide();
				m_thumbLeft.GetComponent<ThumbLeft>().Hide();
			}
			else
			{
				if( m_xperiaController )
					m_checkShow = true;
				else
				{
					m_thumbRight.GetComponent<ThumbRight>().Show(false);
					m_thumbLeft.GetComponent<ThumbLeft>().Show();
				}
			}
		}
		
		// The pause request is skipped during start-up and for the listed follow-up steps. So only
		// a topic's first page, and pages outside the chains, call PauseGameTutorial. It also runs
		// on close: HideTutorial clears the status before calling here, and an empty status is not
		// in the list.
		if( !m_init || m_tutorialStatus == "init.1" || m_tutorialStatus == "init.2" || 
			m_tutorialStatus == "weapon.1" || m_tutorialStatus == "weapon.2" || m_tutorialStatus == "weapon.3" ||
			m_tutorialStatus == "entry.1" || m_tutorialStatus == "entry.2" || 
			m_tutorialStatus == "door.1" || m_tutorialStatus == "door.2" || 
			m_tutorialStatus == "shotgun.1" || 
			m_tutorialStatus == "random.1" )
		{
			
		}
		else
		{
			GameObject.FindWithTag("InGameMenu").GetComponent<InGameMenu>().PauseGameTutorial();
		}
	}
	
	// Use this for initialization
	void Start () 
	{		
		// Each object is looked up by tag once. Missing objects stay null, and most branches below
		// check for that.
		m_xperiaController = GameObject.FindWithTag("XperiaController");
		m_thumbRight = GameObject.FindWithTag("ThumbRight");
		m_thumbLeft = GameObject.FindWithTag("ThumbLeft");
		m_tutorialImage = GameObject.FindWithTag("TutorialImage");
		
		m_scripts = GameObject.FindWithTag("Scripts");
		m_inGameMenu = GameObject.FindWithTag("InGameMenu");
		m_player = GameObject.FindWithTag("Player");
		
		m_constantObj = GameObject.FindWithTag("ConstantObj");
		
		// Releases, drags off and taps on the Next button all go to TutorialNextBtn.
		if( m_next )
			m_next.GetComponent<UIButton>().AddInputDelegate(TutorialNextBtn);
	}
	
	// Update is called once per frame
	void Update () 
	{		
		// Start-up hiding happens on the first Update, after Start has found the tagged objects.
		// m_init is still false during that call, so no pause is requested.
		if( !m_init )
		{
			m_tutorialStatus = string.Empty;
			SetTutorialActive(false);
			m_init = true;
		}
		
		// Shown only once: the flag blocks later frames, and "finish" is never recorded, so the
		// status check can't stop it.
		if( m_allTutorialScreensCount >= 17 && m_showLastTutorialScreen )
		{
			TutorialStatus("finish");
			m_showLastTutorialScreen = false;
		}
		
		if( m_scripts && m_inGameMenu && m_player )
		{
			if( !m_scripts.GetComponent<Adverts>().IsAdvertShowing() && 
			!m_inGameMenu.GetComponent<InGameMenu>().IsPaused() && 
			!m_player.GetComponent<Player>().GetIsDead() )
			{
				// The reminder clock starts only after the finish page. It stops counting while an
				// advert shows, the game is paused or the player is dead.
				if( !m_showLastTutorialScreen && !m_reminderToMoveOnShown )
				{
					m_reminderToMoveOnTimer += 1.0f*Time.deltaTime;
					if( m_reminderToMoveOnTimer > m_reminderToMoveOnTimerMax )
					{
						TutorialStatus("moveon");
						m_reminderToMoveOnShown = true;
					}
				}
			}
		}
		
		// Check if should show
		if( m_checkShow )
		{
			// The count starts at 0, so the thumbs are decided on the fourth Update after
			// m_checkShow is set; counts 0, 1 and 2 only wait.
			if( m_checkShowFrameCount > m_checkShowFrameCountMax )
			{
				if( m_xperiaController && m_thumbRight && m_thumbLeft )
				{
					if( m_xperiaController.GetComponent<XperiaControls>().IsXperiaControlsActive() )
					{
						m_thumbRight.GetComponent<ThumbRight>().Hide();
						m_thumbLeft.GetComponent<ThumbLeft>().Hide();
					}
					else
					{
						m_thumbRight.GetComponent<ThumbRight>().Show(false);
						m_thumbLeft.GetComponent<ThumbLeft>().Show();
					}
				}
				
				// The flag clears even when a needed object is missing, which leaves the thumbs as
				// they were.
				m_checkShow = false;
			}
			m_checkShowFrameCount++;
		}
	}
	
	/// <summary>
	/// Press and move events are ignored; only the end of a touch or click moves the tutorial on.
	/// </summary>
	void TutorialNextBtn(ref POINTER_INFO ptr)
	{		
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || 
			ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF || 
			ptr.evt == POINTER_INFO.INPUT_EVENT.TAP )
		{	
			HideTutorial();
		}
	}
	
	public void HideTutorial()
	{		
		// Each topic walks its steps in order, and its last step clears the status and closes. Any
		// other status, such as "finish" or "moveon", just closes and keeps its status string.
		if( m_tutorialStatus == "intro" )
			TutorialStatus("init");
		else if( m_tutorialStatus == "init" )
			TutorialStatus("init.1");
		else if( m_tutorialStatus == "init.1" )
			TutorialStatus("init.2");
		else if( m_tutorialStatus == "init.2" )
		{
			m_tutorialStatus = string.Empty;
			SetTutorialActive(false);
		}
		else if( m_tutorialStatus == "weapon" )
			TutorialStatus("weapon.1");
		else if( m_tutorialStatus == "weapon.1" )
			TutorialStatus("weapon.2");
		else if( m_tutorialStatus == "weapon.2" )
			TutorialStatus("weapon.3");
		else if( m_tutorialStatus == "weapon.3" )
		{
			m_tutorialStatus = string.Empty;
			SetTutorialActive(false);
		}
		else if( m_tutorialStatus == "entry" )
			TutorialStatus("entry.1");
		else if( m_tutorialStatus == "entry.1" )
			TutorialStatus("entry.2");
		else if( m_tutorialStatus == "entry.2" )
		{
			m_tutorialStatus = string.Empty;
			SetTutorialActive(false);
		}
		else if( m_tutorialStatus == "door" )
			TutorialStatus("door.1");
		else if( m_tutorialStatus == "door.1" )
			TutorialStatus("door.2");
		else if( m_tutorialStatus == "door.2" )
		{
			m_tutorialStatus = string.Empty;
			SetTutorialActive(false);
		}
		else if( m_tutorialStatus == "shotgun" )
			TutorialStatus("shotgun.1");
		else if( m_tutorialStatus == "shotgun.1" )
		{
			m_tutorialStatus = string.Empty;
			SetTutorialActive(false);
		}
		else if( m_tutorialStatus == "random" )
			TutorialStatus("random.1");
		else if( m_tutorialStatus == "random.1" )
		{
			m_tutorialStatus = string.Empty;
			SetTutorialActive(false);
		}
		else
			SetTutorialActive(false);
		
		// Counted on every call, so a three-step topic adds three toward the 17 that trigger the
		// finish page.
		m_allTutorialScreensCount++;
	}
	
	public void ShowTutorial()
	{
		SetTutorialActive(true);
	}
	
	/// <summary>
	/// A topic already shown once is rejected and leaves the current status as it is.
	/// </summary>
	public void TutorialStatus(string a_tutorialStatus, bool a_bypassStatusCheck = false)
	{
		// Only recorded topics are rejected, and passing a_bypassStatusCheck as true overrides
		// even that.
		if( StatusExists(a_tutorialStatus) && !a_bypassStatusCheck )
			return;
		
		m_tutorialStatus = a_tutorialStatus;
		
		if( m_tutorialStatus == "intro" )
		{
			if( m_tutorialImage )
				m_tutorialImage.renderer.material.SetTexture("_MainTex", m_tutorialImageTextures[18]);
			
			m_tutorialStatusStrings.Add(m_tutorialStatus);
		}
		else if( m_tutorialStatus == "init" )
		{
			// Pages that depend on the controls need the XperiaController-tagged object; without
			// it, the previous texture stays. The "Other" platform check is made before the
			// controls check and decides first.
			if( m_tutorialImage && m_xperiaController )
			{
				if( m_constantObj.GetComponent<ConstantObj>().PlatformIs() == "Other" )
					m_tutorialImage.renderer.material.SetTexture("_MainTex", m_tutorialImageTextures[24]);
				else
				{
					if( m_xperiaController.GetComponent<XperiaControls>().IsXperiaControlsActive() )
					{
						m_tutorialImage.renderer.material.SetTexture("_MainTex", m_tutorialImageTextures[19]);
					}
					else
					{
						m_tutorialImage.renderer.material.SetTexture("_MainTex", m_tutorialImageTextures[0]);
					}
				}
			}
			
			if( m_text )
				m_text.GetComponent<SpriteText>().Text = string.Empty;
			
			m_tutorialStatusStrings.Add(m_tutorialStatus);
		}
		else if( m_tutorialStatus == "init.1" )
		{
			if( m_tutorialImage )
				m_tutorialImage.renderer.material.SetTexture("_MainTex", m_tutorialImageTextures[1]);
		}
		else if( m_tutorialStatus == "init.2" )
		{
			if( m_tutorialImage && m_xperiaController )
			{
				if( m_constantObj.GetComponent<ConstantObj>().PlatformIs() == "Other" )
					m_tutorialImage.renderer.material.SetTexture("_MainTex", m_tutorialImageTextures[25]);
				else
				{
					if( m_xperiaController.GetComponent<XperiaControls>().IsXperiaControlsActive() )
					{
						m_tutorialImage.renderer.material.SetTexture("_MainTex", m_tutorialImageTextures[20]);
					}
					else
					{
						m_tutorialImage.renderer.material.SetTexture("_MainTex", m_tutorialImageTextures[2]);
					}
				}
			}
		}
		else if( m_tutorialStatus == "entry" )
		{
			if( m_tutorialImage )
				m_tutorialImage.renderer.material.SetTexture("_MainTex", m_tutorialImageTextures[7]);
			
			if( m_text )
				m_text.GetComponent<SpriteText>().Text = string.Empty;
		}
		else if( m_tutorialStatus == "entry.1" )
		{
			if( m_tutorialImage )
				m_tutorialImage.renderer.material.SetTexture("_MainTex", m_tutorialImageTextures[8]);
		}
		else if( m_tutorialStatus == "entry.2" )
		{
			if( m_tutorialImage )
				m_tutorialImage.renderer.material.SetTexture("_MainTex", m_tutorialImageTextures[9]);
		}
		else if( m_tutorialStatus == "door" )
		{
			if( m_tutorialImage )
				m_tutorialImage.renderer.material.SetTexture("_MainTex", m_tutorialImageTextures[10]);
		}
		else if( m_tutorialStatus == "door.1" )
		{
			if( m_tutorialImage && m_xperiaController )
			{
				if( m_constantObj.GetComponent<ConstantObj>().PlatformIs() == "Other" )
					m_tutorialImage.renderer.material.SetTexture("_MainTex", m_tutorialImageTextures[27]);
				else
				{
					if( m_xperiaController.GetComponent<XperiaControls>().IsXperiaControlsActive() )
					{
						m_tutorialImage.renderer.material.SetTexture("_MainTex", m_tutorialImageTextures[22]);
					}
					else
					{
						m_tutorialImage.renderer.material.SetTexture("_MainTex", m_tutorialImageTextures[11]);
					}
				}
			}
		}
		else if( m_tutorialStatus == "door.2" )
		{
			if( m_tutorialImage )
				m_tutorialImage.renderer.material.SetTexture("_MainTex", m_tutorialImageTextures[12]);
		}
		else if( m_tutorialStatus == "random" )
		{
			if( m_tutorialImage )
				m_tutorialImage.renderer.material.SetTexture("_MainTex", m_tutorialImageTextures[15]);
			
			if( m_text )
				m_text.GetComponent<SpriteText>().Text = string.Empty;
		}
		else if( m_tutorialStatus == "random.1" )
		{
			if( m_tutorialImage )
				m_tutorialImage.renderer.material.SetTexture("_MainTex", m_tutorialImageTextures[16]);
		}
		else if( m_tutorialStatus == "weapon" )
		{
			if( m_tutorialImage && m_xperiaController )
			{
				if( m_xperiaController.GetComponent<XperiaControls>().IsXperiaControlsActive() )
				{
					m_tutorialImage.renderer.material.SetTexture("_MainTex", m_tutorialImageTextures[3]);
				}
				else
				{
					m_tutorialImage.renderer.material.SetTexture("_MainTex", m_tutorialImageTextures[3]);
				}
			}
			
			if( m_text )
				m_text.GetComponent<SpriteText>().Text = string.Empty;
		}
		else if( m_tutorialStatus == "weapon.1" )
		{
			if( m_tutorialImage && m_xperiaController )
			{
				if( m_constantObj.GetComponent<ConstantObj>().PlatformIs() == "Other" )
					m_tutorialImage.renderer.material.SetTexture("_MainTex", m_tutorialImageTextures[26]);
				else
				{
					if( m_xperiaController.GetComponent<XperiaControls>().IsXperiaControlsActive() )
					{
						m_tutorialImage.renderer.material.SetTexture("_MainTex", m_tutorialImageTextures[21]);
					}
					else
					{
						m_tutorialImage.renderer.material.SetTexture("_MainTex", m_tutorialImageTextures[4]);
					}
				}
			}
		}
		else if( m_tutorialStatus == "weapon.2" )
		{
			if( m_tutorialImage )
				m_tutorialImage.renderer.material.SetTexture("_MainTex", m_tutorialImageTextures[5]);
		}
		else if( m_tutorialStatus == "weapon.3" )
		{
			if( m_tutorialImage )
				m_tutorialImage.renderer.material.SetTexture("_MainTex", m_tutorialImageTextures[6]);
		}
		else if( m_tutorialStatus == "shotgun" )
		{
			if( m_tutorialImage )
			{
				m_tutorialImage.renderer.material.SetTexture("_MainTex", m_tutorialImageTextures[13]);
			}
		}
		else if( m_tutorialStatus == "shotgun.1" )
		{
			if( m_tutorialImage )
				m_tutorialImage.renderer.material.SetTexture("_MainTex", m_tutorialImageTextures[14]);
		}
		else if( m_tutorialStatus == "finish" )
		{
			if( m_tutorialImage )
				m_tutorialImage.renderer.material.SetTexture("_MainTex", m_tutorialImageTextures[17]);
		}
		else if( m_tutorialStatus == "moveon" )
		{
			if( m_tutorialImage )
				m_tutorialImage.renderer.material.SetTexture("_MainTex", m_tutorialImageTextures[23]);
		}
		
		// Every call that gets past the check shows the overlay, even for an unknown status, which
		// keeps whatever texture was set last.
		ShowTutorial();
	}
	
	private bool StatusExists(string a_tutorialStatus)
	{
		// A linear scan using string equality; entries that are not strings read as null.
		for( int l_statusIndex = 0; l_statusIndex < m_tutorialStatusStrings.Count; l_statusIndex++ )
		{
			string l_tutorialStatus = m_tutorialStatusStrings[l_statusIndex] as string;
			
			if( l_tutorialStatus == a_tutorialStatus )
			{
				return true;
			}
		}
		return false;
	}
}
