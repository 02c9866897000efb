/*
 * Switch that sits under a trap object: it shows a prompt, takes power from the Power object it
 * registers with, and on Purchase spends Z-Bucks and starts its parent's Trap. The Trap calls
 * Activiate and Deactiviate, which play the down and up animations and set the flag IsActivated
 * returns.
 */
using UnityEngine;

public class TrapSwitch : MonoBehaviour 
{
	private GameObject m_constantObj = null;
	private GameObject m_player = null;
	private GameObject m_scripts = null;
	private GameObject m_trapObj = null;
	private bool m_activated = false;
	private string m_description = string.Empty;
	public string m_objectName = string.Empty;			//door name or name of trap
	public int m_cost = 3;
	
	//power
	public bool m_powerEnabled = false;

    public bool IsActivated()
    {
        return m_activated;
    }

	// Use this for initialization
	void Start () 
	{
		m_constantObj = GameObject.FindWithTag("ConstantObj");
		//get player
		m_player = GameObject.FindWithTag("Player");
		m_scripts = GameObject.FindWithTag("Scripts");
		//set description text
		m_description += "POWER ON - Activate " + m_objectName + " for  " + m_cost + " Z-Bucks";
		//get trap obj
		m_trapObj = gameObject.transform.parent.gameObject;
		//power
		GameObject power = GameObject.FindWithTag("Power");
		if(power)
			power.GetComponent<Power>().RegisterPowerObject(this.gameObject);
	}

	public void PowerEnabled()
	{
		m_powerEnabled = true;
		// m_trapObj is the switch's direct parent, set in Start; it must carry a Trap.
		if(m_trapObj)
			m_trapObj.GetComponent<Trap>().PowerEnabled();
	}

	public void PowerDisabled()
	{
		m_powerEnabled = false;
		if(m_trapObj)
			m_trapObj.GetComponent<Trap>().PowerDisabled();
	}

	public string GetDescription()
	{
		string pCString = string.Empty;
		// The key hint is added only when the platform reports Other.
		if((m_constantObj)&&(m_constantObj.GetComponent<ConstantObj>().PlatformIs() == "Other"))
			pCString = " (Press \"E\")";
		//check power
		if(m_powerEnabled == false)
			return "POWER OFF - " + m_objectName + " needs power to activate.";
		// m_description is built once in Start, so later changes to m_objectName or m_cost don't
		// show.
		return m_description + pCString;
	}

	public bool Purchase()
	{
		//check power
		if(m_powerEnabled == false)
			return false;
		GameObject constantObj = GameObject.FindWithTag("ConstantObj");
		// Needs a player found in Start and at least m_cost Z-Bucks; e.g. 3 held with a cost of 3
		// passes and leaves 0.
		if((constantObj)&&(m_player)&&(constantObj.GetComponent<ConstantObj>().GetZBucks() >= m_cost))
		{
			constantObj.GetComponent<ConstantObj>().SpendZBucks(m_cost);
			GameObject totalZBucksObj = GameObject.FindWithTag("Z-BucksTotal");
			if(totalZBucksObj)
				totalZBucksObj.GetComponent<SpriteText>().Text = constantObj.GetComponent<ConstantObj>().GetZBucks().ToString();
			if(m_trapObj)
				m_trapObj.GetComponent<Trap>().ActiviateTrap();
			return true;
		}
		return false;
	}

	public void Activiate()
	{
		if(animation)
			animation.CrossFade("down");
		m_activated = true;
	}

	public void Deactiviate()
	{
		if(animation)
			animation.CrossFade("up");
		m_activated = false;
	}
}
