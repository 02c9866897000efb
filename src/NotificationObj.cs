/*
 * Shows a notification panel of text on a translucent background for a set time, then hides the
 * text, fades the background out and hides everything. Display shows or hides the object and all
 * its descendants, SetText changes the text, and DontOverrideText locks the current message so
 * later SetText calls and timer resets are skipped until the fade begins.
 */
using UnityEngine;

public class NotificationObj : MonoBehaviour
{
	// ---------
	// variables ...

	public GameObject m_text;
	public GameObject m_background;

	private bool m_show						= false;
	
	private Color m_color					= new Color(0.0f, 0.0f, 0.0f, 0.85f);
	public float m_fadeSpeed				= 1.0f;
	
	private float m_displayTimer			= 0.0f;
	/// <summary>
	/// Display overwrites this with a_maxTimer, so Start's Display(false) sets it to 5 unless the
	/// lock was already on.
	/// </summary>
	public float m_displayTimerMax			= 10.0f;
	private bool m_dontOverrideText			= false;
	
	// ---------
	// methods ...

	// Use this for initialization
	void Start ()
	{
		Display(false);
	}
	
	public void DontOverrideText()
	{
		m_dontOverrideText = true;
	}
	
	public void SetText(string a_text)
	{
		if(m_text && !m_dontOverrideText)
		{
			m_text.GetComponent<SpriteText>().Text = a_text;
		}
	}
	
	public void Display(bool a_value, float a_maxTimer = 5.0f)
	{
		m_show = a_value;
		
		if(!m_dontOverrideText)
		{
			m_displayTimerMax = a_maxTimer;
		}
		
		// While locked, a show request re-enables the GUI but keeps the running timer and alpha.
		if(a_value && !m_dontOverrideText)
		{
			m_displayTimer = 0.0f;
			m_color.a = 0.85f;
			m_background.renderer.material.SetColor("_Color", m_color);
			
			// display stuff...
			EnableGUI(gameObject, a_value);
		}
		else
		{
			// hide stuff...
			EnableGUI(gameObject, a_value);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(m_show)
		{
			m_displayTimer += 1.0f * Time.deltaTime;
			
			if(m_displayTimer > m_displayTimerMax)
			{
				// With alpha 0.85 and fade speed 1 the background is gone about 0.85 s after the
				// display time ends.
				m_color.a -= m_fadeSpeed * Time.deltaTime;
				
				if(m_text)
				{
					m_text.renderer.enabled = false;
				}
				
				if(m_background)
				{
					m_background.renderer.material.SetColor("_Color", m_color);
				}
				
				if(m_color.a <= 0.0f)
				{
					Display(false);
				}
				
				// The lock clears on the first fade frame, so a new message can replace this one
				// while it fades.
				m_dontOverrideText = false;
			}
		}
	}
	
	void EnableGUI(GameObject a_object, bool a_enable)
	{
		if(!a_object)
		{
			// exit func...
			return;
		}
		
		// attempt to hide/show renderer...
		if(a_object.renderer)
		{
			a_object.renderer.enabled = a_enable;
		}
		
		if(a_object.GetComponent<UITextField>())
		{
			a_object.GetComponent<UITextField>().controlIsEnabled = a_enable;
		}
		
		
		if(a_object.GetComponent<UIButton>())
		{
			a_object.GetComponent<UIButton>().controlIsEnabled = a_enable;
		}
		
		if(a_object.GetComponent<UIRadioBtn>())
		{
			a_object.GetComponent<UIRadioBtn>().controlIsEnabled = a_enable;
		}
		
		if(a_object.GetComponent<UIScrollList>())
		{
			a_object.GetComponent<UIScrollList>().controlIsEnabled = a_enable;
		}
		
		if(a_object.GetComponent<ListItemUpgradeBtn>())
		{
			a_object.GetComponent<ListItemUpgradeBtn>().SetActive(a_enable);
		}
		
		bool checkChildren = true;
		int h = 0;
		while(checkChildren)
		{
			if(h >= a_object.transform.childCount)
			{
				break;
			}
			
			GameObject childObj = a_object.transform.GetChild(h).gameObject;
			
			// if we have no child obj...
			if(!childObj)
			{
				checkChildren = false;
			}
			else
			{
				EnableGUI(childObj, a_enable);
			}
			
			h++;
		}
	}
}
