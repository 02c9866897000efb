using UnityEngine;

/// <summary>
/// The item a Drop weapon places: a proximity mine (index 12) goes off when an enemy enters it, a
/// chemical bomb (index 13) after its fuse. Going off damages the enemies in its child KillRadius.
/// </summary>
public class DropItem : MonoBehaviour
{
	public float m_fuseTime = 3.0f;
	public GameObject m_pfxExplosion = null;

	private int m_indexID;
	private string m_phase = "idle";
	private float m_fuseTimer = 0.0f;
	private bool m_goOff = false;

	public void SetIndexID(int a_indexID)
	{
		m_indexID = a_indexID;
	}

	/// <summary>
	/// "idle" while it waits on its weapon, "armed" once placed.
	/// </summary>
	public string GetPhase()
	{
		return m_phase;
	}

	public void Use()
	{
		m_phase = "armed";
		m_fuseTimer = 0.0f;
	}

	void Update()
	{
		if(m_phase != "armed")
			return;
		if(m_indexID == 13)
		{
			m_fuseTimer += Time.deltaTime;
			if(m_fuseTimer >= m_fuseTime)
				m_goOff = true;
		}
		// Set off in Update, so the KillRadius has taken in whatever entered with the enemy.
		if(m_goOff)
			GoOff();
	}

	void GoOff()
	{
		for(int i=0; i<transform.GetChildCount(); i++)
		{
			if(transform.GetChild(i).GetComponent<KillRadius>())
				transform.GetChild(i).GetComponent<KillRadius>().DamageSurroundEnemies();
		}
		if(m_pfxExplosion)
			Instantiate(m_pfxExplosion, transform.position, Quaternion.identity);
		Destroy(gameObject);
	}

	void OnTriggerEnter(Collider a_collider)
	{
		if((m_indexID == 12)&&(a_collider.gameObject.tag == "Enemy"))
			m_goOff = true;
	}
}
