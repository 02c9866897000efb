/*
 * A purchasable power switch that turns registered trap switches on or off. Awake searches the
 * children recursively for the switch mesh and activates at once if the switch starts active.
 * Start finds shared objects by tag and builds the description text. Purchase spends the cost and
 * then activates the switch. Activiate plays the switch animation and sound, powers the registered
 * objects, clears the buy button's selection, spawns sparks and flickers the lights. Deactivate
 * undoes only the animation, the sound and the power.
 */
using UnityEngine;
using System.Collections;

public class Power : MonoBehaviour
{
	GameObject m_constantObj;
	GameObject m_player;
	GameObject m_inGameMenu;
	GameObject m_scripts;
    // The actually mesh that is a switch
	GameObject m_switchObj = null;

	/// <summary>
	/// Filled by RegisterPowerObject; if the same object is added twice, it is powered twice.
	/// </summary>
	System.Collections.ArrayList m_objectsToPower = new System.Collections.ArrayList();
	string m_description = string.Empty;

    // active state
	public bool m_active = false;
    // sparking switch sound
    public GameObject m_audioActive;
    // Specks when turning on
	public GameObject m_pfxSparks;
    // the locations to put these specks relative to parent
	public GameObject m_pfxSparksPos1;
	public GameObject m_pfxSparksPos2;

    public int m_cost = 1;
    public string m_descriptionPart1 = string.Empty;
    public string m_descriptionPart2 = string.Empty;
	
	public void RegisterPowerObject(GameObject a_obj)
	{
		m_objectsToPower.Add(a_obj);
	}

    void Awake()
    {
        // Get Cildren Objects
        GetChildrenObjects(gameObject);

        // Active at start up
        if (m_active)
        {
            // Awake runs before Start, so m_scripts is still unset and the buy-button reset and
            // light flicker are skipped. Only objects registered before this point get powered.
            Activiate();
        }
    }

	// Use this for initialization
	void Start ()
	{
		m_constantObj = GameObject.FindWithTag("ConstantObj");
		m_player = GameObject.FindWithTag("Player");
		m_inGameMenu = GameObject.FindWithTag("InGameMenu");
	    m_scripts = GameObject.FindWithTag("Scripts");

        // description
        m_description += m_descriptionPart1 + " " + m_cost + " " + m_descriptionPart2;
	}
	
	public string GetDescription()
	{
		string forPC = string.Empty;
		
		// The key hint is added only when the platform string is "Other".
		if (m_constantObj && m_constantObj.GetComponent<ConstantObj>().PlatformIs() == "Other")
			forPC = " (Press \"E\")";
		return  m_description + forPC;
	}
	
	public bool Purchase()
	{
		// The balance only has to equal the cost, so a balance of 3 pays a cost of 3 and drops to
		// 0.
		if (m_constantObj && m_player && m_constantObj.GetComponent<ConstantObj>().GetZBucks() >= m_cost)
		{
			// Obj
			m_constantObj.GetComponent<ConstantObj>().SpendZBucks(m_cost);
			
			// Menu
			GameObject zBuck = GameObject.FindWithTag("Z-BucksTotal");
			// The display shows the balance read after the spend.
			if (zBuck)
				zBuck.GetComponent<SpriteText>().Text = m_constantObj.GetComponent<ConstantObj>().GetZBucks().ToString();
			
			// Activate
			Activiate();
			
			return true;
		}
		return false;
	}

	// Update is called once per frame
	void Update ()
	{
	}
	
	public void Activiate()
	{
		m_active = true;

        // Change switch mesh
        if (m_switchObj && m_switchObj.animation)
        {
            m_switchObj.animation.Play("down");
        }

        // Audio

        if (m_audioActive && !m_audioActive.audio.isPlaying)
        {
            m_audioActive.audio.Play();
        }

		// Powered
		for (int i = 0; i < m_objectsToPower.Count;++i)
		{
			GameObject obj = m_objectsToPower[i] as GameObject;
			// Entries that were destroyed or that lack a TrapSwitch are skipped.
			if (obj && obj.GetComponent<TrapSwitch>())
			{
                obj.GetComponent<TrapSwitch>().PowerEnabled();
            }
        }

        if (m_scripts)
		    m_scripts.GetComponent<BuyBtn>().SetObject(null);

        // sparks
        if (m_pfxSparks && m_pfxSparksPos1 && m_pfxSparksPos2)
        {
            // Two bursts are spawned, one at each marker, and both are parented so they move with
            // the switch.
            GameObject sparks = Instantiate(m_pfxSparks, m_pfxSparksPos1.transform.position, m_pfxSparksPos1.transform.rotation) as GameObject;
            sparks.transform.parent = transform;
            sparks = Instantiate(m_pfxSparks, m_pfxSparksPos2.transform.position, m_pfxSparksPos2.transform.rotation) as GameObject;
            sparks.transform.parent = transform;
        }

        // flicker lights
        if (m_scripts && m_scripts.GetComponent<Lighting>())
        {
            m_scripts.GetComponent<Lighting>().FlickerLightsNow();
        }
    }

	public void Deactivate()
	{
		// Unlike activation, this leaves the buy button, sparks and lights as they are.
		m_active = false;

        // Change switch mesh
        if (m_switchObj && m_switchObj.animation)
            m_switchObj.animation.Play("up");

        // Stop audio
        if (m_audioActive)
            m_audioActive.audio.Stop();

		// Powered
		for (int i = 0; i < m_objectsToPower.Count;++i)
		{
			GameObject obj = m_objectsToPower[i] as GameObject;
			if (obj && obj.GetComponent<TrapSwitch>())
			{
                obj.GetComponent<TrapSwitch>().PowerDisabled();
            }
        }
    }

    /// <summary>
    /// Depth-first search: if several children are named "ElectricBox", the last one visited is
    /// kept.
    /// </summary>
    void GetChildrenObjects(GameObject a_object)
    {
        if (!a_object)
        {
            return;
        }

        // no children
        if (a_object.transform.GetChildCount() <= 0)
        {
            return;
        }

        // get all children
        for (int i = 0; i < a_object.transform.GetChildCount(); ++i)
        {
            GameObject obj = a_object.transform.GetChild(i).gameObject;

            // Get Switch
            if (obj.name == "ElectricBox")
            {
                m_switchObj = obj;
            }

            GetChildrenObjects(obj);
        }
    }
}
