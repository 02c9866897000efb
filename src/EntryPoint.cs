using UnityEngine;

/// <summary>
/// A boarded way in. Enemies hit it until it is broken; the player standing at a broken one repairs
/// it, one point of m_health a second, and DoorRepair shows the progress.
/// </summary>
public class EntryPoint : MonoBehaviour
{
	public float m_health = 8.0f;			//full health
	public GameObject m_doorRepair = null;	//the repair bar, with DoorRepair

	private float m_healthCurrent;
	private float m_fixTime = 0.0f;
	private GameObject m_player = null;		//set while he stands here

	public bool IsBroken()
	{
		return m_healthCurrent <= 0.0f;
	}

	/// <summary>
	/// Repair progress, from 0 to m_health.
	/// </summary>
	public float GetFixTime()
	{
		return m_fixTime;
	}

	public void TakeDamage(float a_amount)
	{
		m_healthCurrent -= a_amount;
	}

	void Awake()
	{
		m_healthCurrent = m_health;
	}

	void Update()
	{
		if(!m_player)
			return;
		if((IsBroken())&&(!m_player.GetComponent<Player>().GetIsDead()))
		{
			m_fixTime += Time.deltaTime;
			//the quick fix bought at a vending machine completes this repair at once
			if(m_player.GetComponent<Player>().GetQuickFixOnceOff())
			{
				m_player.GetComponent<Player>().SetQuickFixOnceOff(false);
				m_fixTime = m_health;
			}
			if(m_fixTime >= m_health)
			{
				m_healthCurrent = m_health;
				m_fixTime = 0.0f;
			}
		}
		//Show hides the bar once whole, or while he is dead, paused or an advert shows
		m_doorRepair.GetComponent<DoorRepair>().SetEntryPoint(gameObject);
		m_doorRepair.GetComponent<DoorRepair>().Show();
	}

	void OnTriggerEnter(Collider a_collider)
	{
		if(a_collider.gameObject.tag == "Player")
			m_player = a_collider.gameObject;
	}

	void OnTriggerExit(Collider a_collider)
	{
		if(a_collider.gameObject.tag == "Player")
		{
			m_player = null;
			m_doorRepair.GetComponent<DoorRepair>().Hide();
		}
	}
}
