/*
 * Offers a yes/no prompt to restore earlier purchases on a new install. Awake hides the prompt,
 * then, if the InAppPurchases-tagged object reports a new install, shows it when the
 * recoverPurchases preference key is absent, or restores at once and destroys itself when the key
 * exists. Yes hides the prompt and restores; No only hides it.
 */
using UnityEngine;

public class RestorePurchases : MonoBehaviour
{
	// ---------
	// variables ...

	public GameObject m_btnYes;
	public GameObject m_btnNo;
	public GameObject m_background;
	public GameObject m_text;
	
	private GameObject m_inAppPurchases;
	
	// ---------
	// methods ...
	
	void Awake()
	{
		// Hidden first, so the prompt stays hidden when no InAppPurchases object exists or the
		// install is not new.
		Enabled(false);
		
		m_inAppPurchases = GameObject.FindWithTag("InAppPurchases");
		if(m_inAppPurchases && m_inAppPurchases.GetComponent<InAppPurchases>().IsNewInstall())
		{
			if(!PlayerPrefs.HasKey("recoverPurchases"))
			{
				Enabled(true);
			}
			else
			{
				m_inAppPurchases.GetComponent<InAppPurchases>().RestoreTransactions();
				Destroy(gameObject);
			}
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		if(m_btnYes)
		{
			m_btnYes.GetComponent<UIButton>().AddInputDelegate(BtnYes);
		}
		
		if(m_btnNo)
		{
			m_btnNo.GetComponent<UIButton>().AddInputDelegate(BtnNo);
		}
	}
	
	void BtnYes(ref POINTER_INFO ptr)
	{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE ||
        	ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
			ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			Enabled(false);
			
			// Restoring is skipped when Awake found no InAppPurchases object.
			if(m_inAppPurchases)
			{
				m_inAppPurchases.GetComponent<InAppPurchases>().RestoreTransactions();
			}
		}
	}
	
	void BtnNo(ref POINTER_INFO ptr)
	{
		if(ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE ||
        	ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF ||
			ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			Enabled(false);
		}
	}
	
	/// <summary>
	/// Toggles renderers and button input together; of each button's children only the first one's
	/// renderer changes.
	/// </summary>
	void Enabled(bool a_enabled)
	{
		if(m_btnYes)
		{
			m_btnYes.renderer.enabled = a_enabled;
			
			if(m_btnYes.GetComponent<UIButton>())
			{
				m_btnYes.GetComponent<UIButton>().controlIsEnabled = a_enabled;
			}
			
			if(m_btnYes.transform.GetChildCount() > 0)
			{
				m_btnYes.transform.GetChild(0).renderer.enabled = a_enabled;
			}
		}

		if(m_btnNo)
		{
			m_btnNo.renderer.enabled = a_enabled;
			
			if(m_btnNo.GetComponent<UIButton>())
			{
				m_btnNo.GetComponent<UIButton>().controlIsEnabled = a_enabled;
			}
			
			if(m_btnNo.transform.GetChildCount() > 0)
			{
				m_btnNo.transform.GetChild(0).renderer.enabled = a_enabled;
			}
		}
		
		if(m_background)
		{
			m_background.renderer.enabled = a_enabled;
		}
		
		if(m_text)
		{
			m_text.renderer.enabled = a_enabled;
		}
	}
}
