/*
 * Represents a purchasable door. Start appends the cost to the prompt and makes the panels'
 * colliders triggers. OpenDoor charges the player and calls SetActive(false), which removes linked
 * walls and lets the panels break loose. Update then clears the buy button's selection once.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    private bool m_active = true;
    public string m_description = "Open this door for $";
    private bool m_opened;
    public GameObject[] m_collision;
    public int m_cost;
    private GameObject m_constantObj;

    public bool GetActive()
    {
        return m_active;
    }

    void Start()
    {
        // e.g. a cost of 500 gives 'Open this door for $500'.
        m_description += m_cost;

        // sets colliders to trigger instead of physics
        transform.GetChild(0).collider.isTrigger = true;
        if (transform.childCount > 1)
        {
            transform.GetChild(1).collider.isTrigger = true;
        }

        m_constantObj = GameObject.FindWithTag("ConstantObj");
    }

    // purpose: text shown for buying this door
    public string GetDescription()
    {
        // The key hint is appended only when ConstantObj reports the platform 'Other'.
        if (m_constantObj && m_constantObj.GetComponent<ConstantObj>().PlatformIs() == "Other")
        {
            return m_description + " (Press \"E\")";
        }
        else
        {
            return m_description;
        }
    }

    public void Update()
    {
        // Runs once after opening because m_opened is cleared here.
        if (m_opened && !m_active)
        {
            GameObject.FindWithTag("Scripts").GetComponent<BuyBtn>().SetObject(null);
            m_opened = false;
        }
    }

    public bool OpenDoor()
    {
        if (!m_active)
        {
            return false;
        }

        GameObject scripts = GameObject.FindWithTag("Scripts");
        GameObject player = scripts.GetComponent<Gameplay>().GetPlayer();

        // Cash is checked before spending, so a player short of m_cost pays nothing and the door
        // stays active.
        if (player.GetComponent<Player>().GetCash() >= m_cost)
        {
            player.GetComponent<Player>().SpendCash(m_cost);
            SetActive(false);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Kills every wall in m_collision, each of which needs a Wall component, and sets the hinge
    /// break force to 1 whatever a_active is; the colliders then stop being triggers so the panels
    /// collide physically.
    /// </summary>
    public void SetActive(bool a_active)
    {
        m_active = a_active;

        // destroys colliding walls
        foreach (GameObject itr in m_collision)
        {
            itr.GetComponent<Wall>().Kill();
        }

        // open door
        transform.GetChild(0).hingeJoint.breakForce = 1.0f;
        transform.GetChild(0).collider.isTrigger = false;
        if (transform.childCount > 1)
        {
            transform.GetChild(1).hingeJoint.breakForce = 1.0f;
            transform.GetChild(1).collider.isTrigger = false;
        }

        m_opened = true;
    }

}
