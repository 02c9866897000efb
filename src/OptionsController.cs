/*
 * Runs a graphics-quality panel of three radio buttons for low, medium and high. Start hooks up
 * the button handlers, records their local positions, checks the button for the selection stored
 * on the ConstantObj-tagged object and hides the panel. A release or tap stores the new choice
 * there and rechecks the buttons, and choosing above the device's CheckMinimumSpecs result shows a
 * notice through the NotificationObj-tagged object. EnableGUI shows or hides the panel and marks
 * options above GetMinimumSpecs as N/A and non-interactive.
 */
using UnityEngine;

public class OptionsController : MonoBehaviour
{
	// ---------
	// variables ...

	public GameObject m_GUIContainer;

	public GameObject m_btnGraphicsLow;
	public GameObject m_btnGraphicsMedium;
	public GameObject m_btnGraphicsHigh;
	
	/// <summary>
	/// Its renderer follows the panel only when GetMinimumSpecs returns low or medium.
	/// </summary>
	public GameObject m_graphicsNotSupported;

	/// <summary>
	/// Captured in Start for RepositionRadioBtns; a button left unassigned keeps the zero default.
	/// </summary>
	private Vector3 m_btnGraphicsLowPos			= new Vector3(0.0f, 0.0f, 0.0f);
	private Vector3 m_btnGraphicsMediumPos		= new Vector3(0.0f, 0.0f, 0.0f);
	private Vector3 m_btnGraphicsHighPos		= new Vector3(0.0f, 0.0f, 0.0f);
	
	private float m_posZFocused					= -0.4f;
	private float m_posZHide					= -0.3f;
	
	// ---------
	// methods ...

	// Use this for initialization
	void Start ()
	{
		if(m_btnGraphicsLow)
		{
			// Each handler below receives every input event from its button and filters them
			// itself.
			m_btnGraphicsLow.GetComponent<UIRadioBtn>().AddInputDelegate(BtnGraphicsLow);
			m_btnGraphicsLowPos = m_btnGraphicsLow.transform.localPosition;
		}
		
		if(m_btnGraphicsMedium)
		{
			m_btnGraphicsMedium.GetComponent<UIRadioBtn>().AddInputDelegate(BtnGraphicsMedium);
			m_btnGraphicsMediumPos = m_btnGraphicsMedium.transform.localPosition;
		}
		
		if(m_btnGraphicsHigh)
		{
			m_btnGraphicsHigh.GetComponent<UIRadioBtn>().AddInputDelegate(BtnGraphicsHigh);
			m_btnGraphicsHighPos = m_btnGraphicsHigh.transform.localPosition;
		}
		
		// No argument, so the checked button comes from the stored selection.
		SetGraphicsRadioBtnChecked();
		
		// Hiding still runs the N/A marking in EnableGUI, so unavailable options are labelled
		// before the panel first shows.
		EnableGUI(false);
	}
	
	void BtnGraphicsLow(ref POINTER_INFO ptr)
	{
		// Other events are ignored; only release, release-off and tap change the setting.
		if(	ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE ||
		   	ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
			ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			string minSpecs = "low";
			// The choice is saved first, then the buttons are redrawn from the same string.
			GameObject.FindWithTag("ConstantObj").GetComponent<ConstantObj>().SetSelectedMinimumSpecs(minSpecs);
			SetGraphicsRadioBtnChecked(minSpecs);
		}
	}
	
	void BtnGraphicsMedium(ref POINTER_INFO ptr)
	{
		if(	ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE ||
		   	ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
			ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			string minSpecs = "medium";
			
			GameObject constantObj = GameObject.FindWithTag("ConstantObj");
			// A low device result does not block medium; it only shows a five-second
			// recommendation.
			if(constantObj && constantObj.GetComponent<ConstantObj>().CheckMinimumSpecs() == "low")
			{
				GameObject notificationObj = GameObject.FindWithTag("NotificationObj");
				if(notificationObj)
				{
					// If the notification has locked its text, this message and the five-second
					// timer are both skipped.
					notificationObj.GetComponent<NotificationObj>().SetText("Graphics Recommendation: Set 'LOW' for this device");
					notificationObj.GetComponent<NotificationObj>().Display(true, 5.0f);
				}
			}
			
			constantObj.GetComponent<ConstantObj>()
				.SetSelectedMinimumSpecs(minSpecs);
			SetGraphicsRadioBtnChecked(minSpecs);
		}
	}
	
	void BtnGraphicsHigh(ref POINTER_INFO ptr)
	{
		if(	ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE ||
		   	ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
			ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			string minSpecs = "high";
			
			GameObject constantObj = GameObject.FindWithTag("ConstantObj");
			if(constantObj)
			{
				// A low result recommends LOW, a medium result recommends MEDIUM, and a high
				// result shows nothing; high is stored in every case.
				if(constantObj.GetComponent<ConstantObj>().CheckMinimumSpecs() == "low")
				{
					GameObject notificationObj = GameObject.FindWithTag("NotificationObj");
					if(notificationObj)
					{
						notificationObj.GetComponent<NotificationObj>().SetText("Graphics Recommendation: Set 'LOW' for this device");
						notificationObj.GetComponent<NotificationObj>().Display(true, 5.0f);
					}
				}
				else if(constantObj.GetComponent<ConstantObj>().CheckMinimumSpecs() == "medium")
				{
					GameObject notificationObj = GameObject.FindWithTag("NotificationObj");
					if(notificationObj)
					{
						notificationObj.GetComponent<NotificationObj>().SetText("Graphics Recommendation: Set 'MEDIUM' for this device");
						notificationObj.GetComponent<NotificationObj>().Display(true, 5.0f);
					}
				}
			}
			
			constantObj.GetComponent<ConstantObj>()
				.SetSelectedMinimumSpecs(minSpecs);
			SetGraphicsRadioBtnChecked(minSpecs);
		}
	}
	
	// check the radio button matching the minimum spec
	void SetGraphicsRadioBtnChecked(string a_minSpecs = "")
	{
		if(a_minSpecs == string.Empty)
		{
			a_minSpecs = GameObject.FindWithTag("ConstantObj")
				.GetComponent<ConstantObj>().GetSelectedMinimumSpecs();
		}
		
		if(a_minSpecs == "low")
		{
			// low
			m_btnGraphicsLow.GetComponent<UIRadioBtn>().SetState(0);
			m_btnGraphicsLow.GetComponent<UIRadioBtn>().Value = true;
			
			// medium
			m_btnGraphicsMedium.GetComponent<UIRadioBtn>().SetState(1);
			m_btnGraphicsMedium.GetComponent<UIRadioBtn>().Value = false;
			
			// high
			m_btnGraphicsHigh.GetComponent<UIRadioBtn>().SetState(1);
			m_btnGraphicsHigh.GetComponent<UIRadioBtn>().Value = false;
		}
		else if(a_minSpecs == "medium")
		{
			// low
			m_btnGraphicsLow.GetComponent<UIRadioBtn>().SetState(1);
			m_btnGraphicsLow.GetComponent<UIRadioBtn>().Value = false;
			
			// medium
			m_btnGraphicsMedium.GetComponent<UIRadioBtn>().SetState(0);
			m_btnGraphicsMedium.GetComponent<UIRadioBtn>().Value = true;
			
			// high
			m_btnGraphicsHigh.GetComponent<UIRadioBtn>().SetState(1);
			m_btnGraphicsHigh.GetComponent<UIRadioBtn>().Value = false;
		}
		else if(a_minSpecs == "high")
		{
			// low
			m_btnGraphicsLow.GetComponent<UIRadioBtn>().SetState(1);
			m_btnGraphicsLow.GetComponent<UIRadioBtn>().Value = false;
			
			// medium
			m_btnGraphicsMedium.GetComponent<UIRadioBtn>().SetState(1);
			m_btnGraphicsMedium.GetComponent<UIRadioBtn>().Value = false;
			
			// high
			m_btnGraphicsHigh.GetComponent<UIRadioBtn>().SetState(0);
			m_btnGraphicsHigh.GetComponent<UIRadioBtn>().Value = true;
		}
	}
	
	// enable/disable options
	public void EnableGUI(bool a_enabled)
	{
		// This spec decides which options can be used; the panel's direct children are toggled
		// before the buttons.
		string minSpec = GameObject.FindWithTag("ConstantObj").GetComponent<ConstantObj>().GetMinimumSpecs();
		
		EnableGUIChildren(gameObject, a_enabled);
		
		// Any other string leaves the buttons and notice as they were, but the panel children are
		// still toggled.
		if(minSpec == "low")
		{
			m_btnGraphicsLow.GetComponent<UIRadioBtn>().controlIsEnabled = a_enabled;
			m_btnGraphicsLow.renderer.enabled = a_enabled;
			EnableGUIChildren(m_btnGraphicsLow, a_enabled);
			
			// Options above the spec follow a_enabled for visibility but stay non-interactive.
			m_btnGraphicsMedium.GetComponent<UIRadioBtn>().controlIsEnabled = false;
			m_btnGraphicsMedium.renderer.enabled = a_enabled;
			EnableGUIChildren(m_btnGraphicsMedium, a_enabled);
			
			m_btnGraphicsHigh.GetComponent<UIRadioBtn>().controlIsEnabled = false;
			m_btnGraphicsHigh.renderer.enabled = a_enabled;
			EnableGUIChildren(m_btnGraphicsHigh, a_enabled);
			
			// State 2 and the text N/A mark an unavailable option; they are applied on hide as
			// well as show.
			m_btnGraphicsMedium.GetComponent<UIRadioBtn>().SetState(2);
			m_btnGraphicsMedium.GetComponent<UIRadioBtn>().Text = "N/A";
			
			m_btnGraphicsHigh.GetComponent<UIRadioBtn>().SetState(2);
			m_btnGraphicsHigh.GetComponent<UIRadioBtn>().Text = "N/A";

			m_graphicsNotSupported.renderer.enabled = a_enabled;
		}
		else if(minSpec == "medium")
		{
			m_btnGraphicsLow.GetComponent<UIRadioBtn>().controlIsEnabled = a_enabled;
			m_btnGraphicsLow.renderer.enabled = a_enabled;
			EnableGUIChildren(m_btnGraphicsLow, a_enabled);
			
			m_btnGraphicsMedium.GetComponent<UIRadioBtn>().controlIsEnabled = a_enabled;
			m_btnGraphicsMedium.renderer.enabled = a_enabled;
			EnableGUIChildren(m_btnGraphicsMedium, a_enabled);
			
			m_btnGraphicsHigh.GetComponent<UIRadioBtn>().controlIsEnabled = false;
			m_btnGraphicsHigh.renderer.enabled = a_enabled;
			EnableGUIChildren(m_btnGraphicsHigh, a_enabled);
			
			m_btnGraphicsHigh.GetComponent<UIRadioBtn>().SetState(2);
			m_btnGraphicsHigh.GetComponent<UIRadioBtn>().Text = "N/A";
			
			m_graphicsNotSupported.renderer.enabled = a_enabled;
		}
		else if(minSpec == "high")
		{
			m_btnGraphicsLow.GetComponent<UIRadioBtn>().controlIsEnabled = a_enabled;
			m_btnGraphicsLow.renderer.enabled = a_enabled;
			EnableGUIChildren(m_btnGraphicsLow, a_enabled);
			
			m_btnGraphicsMedium.GetComponent<UIRadioBtn>().controlIsEnabled = a_enabled;
			m_btnGraphicsMedium.renderer.enabled = a_enabled;
			EnableGUIChildren(m_btnGraphicsMedium, a_enabled);
			
			m_btnGraphicsHigh.GetComponent<UIRadioBtn>().controlIsEnabled = a_enabled;
			m_btnGraphicsHigh.renderer.enabled = a_enabled;
			EnableGUIChildren(m_btnGraphicsHigh, a_enabled);
			
			// With a high spec every option is available, so the notice is always hidden.
			m_graphicsNotSupported.renderer.enabled = false;
		}
	}
	
	/// <summary>
	/// Toggles only the renderers of direct children, not grandchildren or control input, and
	/// assumes each child has a renderer.
	/// </summary>
	void EnableGUIChildren(GameObject a_object, bool a_enabled)
	{
		bool checkChildren = true;
		int h = 0;
		while(checkChildren)
		{
			// The loop ends at the child count or at the first missing child.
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
				childObj.renderer.enabled = a_enabled;
			}
			
			h++;
		}
	}
	
	/// <summary>
	/// Moves the three buttons back to the local positions captured in Start.
	/// </summary>
	public void RepositionRadioBtns()
	{
		m_btnGraphicsLow.transform.localPosition = m_btnGraphicsLowPos;
		m_btnGraphicsMedium.transform.localPosition = m_btnGraphicsMediumPos;
		m_btnGraphicsHigh.transform.localPosition = m_btnGraphicsHighPos;
	}
}
