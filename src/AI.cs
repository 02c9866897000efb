using UnityEngine;
using System.Collections;

/// <summary>
/// An enemy (tag Enemy). It walks to the nearest standing entry point and hits it until broken,
/// then walks to the player and hits him within reach. Shots reach it as queued hits once their
/// delay has run. On death it may drop a power-up, pays the player, leaves its decal and counts
/// for the wave.
/// </summary>
public class AI : MonoBehaviour
{
	public float m_health = 10.0f;
	public float m_speed = 2.0f;
	public float m_reach = 1.5f;
	public float m_damageEntryPoint = 1.0f;
	public float m_damagePlayer = 10.0f;
	public float m_attackDelayMax = 1.0f;
	public int m_cash = 10;
	/// <summary>
	/// A queued hit's delay runs down by this much a second. At 25, a turret's hit lands about when
	/// its bullet arrives.
	/// </summary>
	public float m_queuedHitRate = 25.0f;
	public GameObject m_decal = null;

	private bool m_isDead = false;
	private bool m_inside = false;
	private float m_attackDelay = 0.0f;
	private GameObject m_scripts = null;
	private GameObject m_entryPoint = null;
	private ArrayList m_queuedHits = new ArrayList();

	public bool IsDead()
	{
		return m_isDead;
	}

	/// <summary>
	/// While instant kill is on any hit kills.
	/// </summary>
	public void TakeDamage(float a_amount, GameObject a_source, string a_hitStatus, int a_gunID)
	{
		if(m_isDead)
			return;
		GameObject dropController = GameObject.FindWithTag("ObjectDropController");
		if((dropController)&&(dropController.GetComponent<ObjectDropController>().GetInstantKillActive()))
			a_amount = m_health;
		m_health -= a_amount;
		if(GetComponent<PFXCollider>())
			GetComponent<PFXCollider>().SpawnPFX();
		if(m_health <= 0)
			Die();
	}

	public void QueueProjectileToHit(float a_damageAmount, GameObject a_projectile, string a_hitStatus, float a_delay, bool a_isFromPlayer)
	{
		ProjectileQueuedObj hit = new ProjectileQueuedObj();
		hit.SetProjectileQueuedObj(a_damageAmount, a_projectile, a_hitStatus, a_delay);
		hit.SetIsFromPlayer(a_isFromPlayer);
		m_queuedHits.Add(hit);
	}

	void Start()
	{
		m_scripts = GameObject.FindWithTag("Scripts");
		//nearest standing entry point
		float nearest = 0.0f;
		foreach(GameObject go in m_scripts.GetComponent<Gameplay>().m_entryPoints)
		{
			float dist = (go.transform.position - transform.position).magnitude;
			if((!go.GetComponent<EntryPoint>().IsBroken())&&((!m_entryPoint)||(dist < nearest)))
			{
				m_entryPoint = go;
				nearest = dist;
			}
		}
	}

	void Update()
	{
		if(m_isDead)
			return;
		//queued hits
		for(int i=0; i<m_queuedHits.Count; i++)
		{
			ProjectileQueuedObj hit = m_queuedHits[i] as ProjectileQueuedObj;
			hit.SetDistanceToTarget(hit.GetDistanceToTarget() - (m_queuedHitRate * Time.deltaTime));
			if(hit.GetDistanceToTarget() <= 0.0f)
			{
				m_queuedHits.RemoveAt(i);
				i--;
				TakeDamage(hit.GetDamageAmount(), hit.GetProjectile(), hit.GetHitStatus(), hit.GetGunID());
				if(m_isDead)
					return;
			}
		}
		GameObject player = m_scripts.GetComponent<Gameplay>().GetPlayer();
		if((!player)||(player.GetComponent<Player>().GetIsDead()))
			return;
		//walk to the entry point, then to the player
		GameObject target = player;
		if((!m_inside)&&(m_entryPoint))
			target = m_entryPoint;
		Vector3 toTarget = target.transform.position - transform.position;
		toTarget.y = 0.0f;
		if(toTarget.magnitude > m_reach)
		{
			transform.position += toTarget.normalized * (m_speed * Time.deltaTime);
			return;
		}
		if((target == m_entryPoint)&&(m_entryPoint.GetComponent<EntryPoint>().IsBroken()))
		{
			m_inside = true;
			return;
		}
		//hit what is within reach
		m_attackDelay += Time.deltaTime;
		if(m_attackDelay < m_attackDelayMax)
			return;
		m_attackDelay = 0.0f;
		if(target == player)
			player.GetComponent<Player>().TakeDamage(m_damagePlayer);
		else
			m_entryPoint.GetComponent<EntryPoint>().TakeDamage(m_damageEntryPoint);
	}

	void Die()
	{
		m_isDead = true;
		GameObject dropController = GameObject.FindWithTag("ObjectDropController");
		if(dropController)
			dropController.GetComponent<ObjectDropController>().DropObject(transform.position);
		Gameplay gameplay = GameObject.FindWithTag("Scripts").GetComponent<Gameplay>();
		gameplay.GetPlayer().GetComponent<Player>().AddCash(m_cash);
		if(m_decal)
		{
			GameObject decal = Instantiate(m_decal, new Vector3(transform.position.x, m_decal.transform.position.y, transform.position.z), m_decal.transform.rotation) as GameObject;
			gameplay.RegisterDecal(decal);
		}
		gameplay.EnemyKilled();
		Destroy(gameObject);
	}
}
