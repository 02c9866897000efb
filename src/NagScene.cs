/*
 * Shows a full-screen advert image with a Get App button and a Close button, laid out for a
 * 1024x720 design and scaled to the real screen. Awake stores the scale for each axis, so it must
 * run before Start, which scales and places both buttons. Start then takes the image from the
 * object tagged NagScreen. OnGUI draws that image and the buttons, which open that object's app
 * URL or load its stored last scene.
 */
using UnityEngine;
public class NagScene : MonoBehaviour 
{
	private GameObject		m_nagScreen				= null;
	private Texture2D		m_nagScreenImage		= null;
	
	public GUISkin			m_guiSkin				= null;
	public bool				m_debug					= true;
	public AudioClip		m_btnClick				= null;	
	
	/// <summary>
	/// Screen size divided by m_displaySize on each axis. Every CorrectSizeBasedOnRatio method
	/// multiplies by it.
	/// </summary>
	private Vector2 		m_screenRatio			= new Vector2();

	private Vector2			m_displaySize			= new Vector2(1024.0f, 720.0f);		
	private Rect			m_displayPos			= new Rect(0.0f, 0.0f, 0.0f, 0.0f);	
	
	private Vector2			m_viewBtnSize			= new Vector2(180.0f, 90.0f);		
	private Rect			m_viewBtnPos			= new Rect(0.0f, 0.0f, 0.0f, 0.0f);

	private Vector2			m_closeBtnSize			= new Vector2(150.0f, 60.0f);
	private Rect			m_closeBtnPos			= new Rect(0.0f, 0.0f, 0.0f, 0.0f);
	
	public Vector2 GetScreenRatio()
	{
		return m_screenRatio;
	}
	
	public Vector2 CorrectSizeBasedOnRatio(Vector2 a_vector)
	{
		a_vector.x *= m_screenRatio.x;
		a_vector.y *= m_screenRatio.y;
		return a_vector;
	}

	public float CorrectSizeBasedOnRatioY(float a_num)
	{
		a_num *= m_screenRatio.y;
		return a_num;
	}
	
	public float CorrectSizeBasedOnRatioX(float a_num)
	{
		a_num *= m_screenRatio.x;
		return a_num;
	}
	
	void Awake()
	{
		// On a 2048x1440 screen both ratios are 2, so the 180x90 view button becomes 360x180.
		m_screenRatio.x = Screen.width / m_displaySize.x;
		m_screenRatio.y = Screen.height / m_displaySize.y;
	}
	
	void Start()
	{
		Vector2 margin = new Vector2(10, 10);
		margin = CorrectSizeBasedOnRatio(margin);
		
		m_displayPos.width = Screen.width;
		m_displayPos.height = Screen.height;		
		
		m_viewBtnSize = CorrectSizeBasedOnRatio(m_viewBtnSize);
		m_viewBtnPos.width = m_viewBtnSize.x;
		m_viewBtnPos.height = m_viewBtnSize.y;
		// At ratio 1 on a 1024x720 screen the margin is 10, so the view button sits at x 834, y
		// 620, in the bottom-right corner.
		m_viewBtnPos.x = Screen.width - m_viewBtnPos.width - margin.x;
		m_viewBtnPos.y = Screen.height - m_viewBtnPos.height - margin.y;
		
		m_closeBtnSize = CorrectSizeBasedOnRatio(m_closeBtnSize);
		m_closeBtnPos.width = m_closeBtnSize.x;
		m_closeBtnPos.height = m_closeBtnSize.y;
		// Close sits one margin to the left of the view button and is centred on it vertically. At
		// ratio 1, diffSize is 30, so Close lands at x 674, y 635.
		float diffSize = m_viewBtnSize.y - m_closeBtnSize.y;
		m_closeBtnPos.x = m_viewBtnPos.x - margin.x - m_closeBtnSize.x;
		m_closeBtnPos.y = m_viewBtnPos.y + (diffSize * 0.5f);
		
		m_nagScreen = GameObject.FindWithTag("NagScreen");
		if (m_nagScreen)
		{
			m_nagScreenImage = m_nagScreen.GetComponent<NagScreen>().GetImage();
		}
	}

	void OnGUI()
	{
		if (m_nagScreenImage)
		{
			GUI.DrawTexture(m_displayPos, m_nagScreenImage);
		}
		
		if (m_guiSkin)
		{
			GUI.skin = m_guiSkin;
		}

		// Both buttons do nothing unless Start found a NagScreen-tagged object.
		if (GUI.Button(m_viewBtnPos, "Get App"))
		{
			if (m_nagScreen)
			{
				if (m_btnClick)
				{
					audio.PlayOneShot(m_btnClick);
				}
				
				Application.OpenURL(m_nagScreen.GetComponent<NagScreen>().GetAppURL());
			}
		}
		
		if (GUI.Button(m_closeBtnPos, "Close"))
		{
			if (m_nagScreen)
			{
				if (m_btnClick)
				{
					audio.PlayOneShot(m_btnClick);
				}
				
				Application.LoadLevel(m_nagScreen.GetComponent<NagScreen>().GetLastScene());
			}
		}
	}
}
