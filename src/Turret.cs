/*
 * Fires projectiles at a target, alternating between two muzzle points, and turns a head object to
 * face that target. Update advances the cooldown timer only while the turret is active and has a
 * target. Fire refuses to shoot until that timer reaches m_fireTimerMax. When it does shoot, it
 * spawns the projectile, the muzzle effects and the sound, and tells the target's AI which
 * projectile is coming. With no target, the idle animation plays.
 */
using UnityEngine;

public class Turret : MonoBehaviour 
{
	/// <summary>
	/// Set by SetTarget, and also overwritten by every Fire call that gets past the cooldown, even
	/// while the turret is inactive.
	/// </summary>
	private GameObject m_target = null;
	public GameObject m_turretHead = null;
	public GameObject m_projectile = null;
	public GameObject m_fireFromPosLeft = null;
	public GameObject m_fireFromPosRight = null;
	public GameObject m_audioFire = null;
	public GameObject m_pfxMuzzleFlash = null;	
	public GameObject m_muzzleFlashLight = null;
	public GameObject m_muzzleFlashFloorLight = null;
	private GameObject m_muzzleFlashFloorLightStore = null;
	public float m_bulletSpeed = 75.0f;
	public float m_takeDamageRate = 0.65f;
	public bool m_pfxMuzzleFlashScale = true;
	public float m_pfxMuzzleFlashScaleXMin = -0.6f;
	public float m_pfxMuzzleFlashScaleXMax = 0.2f;
	public float m_pfxMuzzleFlashScaleZMin = -0.25f;
	public float m_pfxMuzzleFlashScaleZMax = 0.25f;
	public bool m_pfxMuzzleFlashForward = true;
	private float m_fireTimer = 0.0f;
	/// <summary>
	/// Seconds between shots; 0.15 allows at most about 6.7 shots per second of active, targeted
	/// time.
	/// </summary>
	public float m_fireTimerMax = 0.15f;
	private bool m_fireFromLeft = true;
	private bool m_active = false;
	
	public void SetActive(bool a_active)
	{
		m_active = a_active;
		
		if( !m_active && animation.isPlaying )
			animation.Stop();
	}
	
	public void SetTarget(GameObject a_target)
	{
		m_target = a_target;
	}
	
	public void Fire(GameObject a_target, float a_damageAmount, string a_hitStatus)
	{
		// The cooldown is used up before the active, target and death checks, so a rejected call
		// still restarts the wait.
		if( m_fireTimer < m_fireTimerMax )
			return;
		
		m_fireTimer = 0.0f;
		
		m_target = a_target;
		
		if( !m_active )
			return;
		
		if( !m_target )
			return;
		
		if( m_target && m_target.GetComponent<AI>().IsDead() )
			return;
		
		// ========================================
		// Firing
		// ========================================
		GameObject l_fireFromStore = m_fireFromPosLeft;
		// The side flips only at the end of this method, so an early return keeps the same muzzle
		// for the next shot.
		if( !m_fireFromLeft )
			l_fireFromStore = m_fireFromPosRight;
		GameObject l_projectile = (GameObject)Instantiate(m_projectile, l_fireFromStore.transform.position, l_fireFromStore.transform.rotation);
		GameObject l_pfxMuzzleFlash = null;
		if( m_pfxMuzzleFlash )
		{
			l_pfxMuzzleFlash = (GameObject)Instantiate(m_pfxMuzzleFlash, l_fireFromStore.transform.position, Quaternion.identity);
			l_pfxMuzzleFlash.transform.parent = gameObject.transform;
			if( m_pfxMuzzleFlashScale )
			{
				// The random offsets are added to the prefab's scale, not the clone's. With an x
				// scale of 1, the flash ends up between 0.4 and 1.2 wide.
				Vector3 l_pfxMuzzleFlashScale = m_pfxMuzzleFlash.transform.localScale;
				l_pfxMuzzleFlashScale.x += Random.Range(m_pfxMuzzleFlashScaleXMin, m_pfxMuzzleFlashScaleXMax);
				l_pfxMuzzleFlashScale.z += Random.Range(m_pfxMuzzleFlashScaleZMin, m_pfxMuzzleFlashScaleZMax);
				l_pfxMuzzleFlash.transform.localScale = l_pfxMuzzleFlashScale;
			}
			
			if( l_pfxMuzzleFlash && m_pfxMuzzleFlashForward )
				l_pfxMuzzleFlash.transform.forward = l_fireFromStore.transform.forward;
		}
		
		// The floor light is placed under the turret at a fixed height of 0.3, not at the muzzle.
		if( m_muzzleFlashFloorLight )
			m_muzzleFlashFloorLightStore = (GameObject)Instantiate(m_muzzleFlashFloorLight, new Vector3(transform.position.x, 0.3f, transform.position.z), m_muzzleFlashFloorLight.transform.rotation);
		
		if( m_muzzleFlashLight )
		{
			GameObject l_muzzleFlashLight = (GameObject)Instantiate(m_muzzleFlashLight, l_fireFromStore.transform.position, Quaternion.identity);
			l_muzzleFlashLight.transform.parent = gameObject.transform;
		}
		
		if( !l_projectile )
			return;
		if( l_projectile.transform.GetChildCount() > 0 )
			l_projectile.transform.GetChild(0).renderer.enabled = false;
		
		Vector3 l_fireAtDir;
		float l_bulletSpeed = m_bulletSpeed;	
		bool l_reduceBulletSpeed = false;
		float l_targetDistance = 0.0f;
		
		l_fireAtDir = m_target.transform.position - l_fireFromStore.transform.position;
		float l_targetDistanceStore = l_fireAtDir.magnitude;
		l_targetDistance = l_fireAtDir.magnitude;
		// Speed is always halved here: 75 becomes 37.5. After the ×100 below, the direction vector
		// has a magnitude of 3750 before its y is zeroed.
		l_bulletSpeed -= (l_bulletSpeed * 0.5f);
		l_reduceBulletSpeed = true;
		
		// The hit point lies 6.5 units beyond the target, along the line from the muzzle.
		l_projectile.GetComponent<Projectile>().SetHitPos(m_target.transform.position+(l_fireAtDir.normalized*6.5f));		
		l_fireAtDir = l_fireAtDir.normalized*(l_bulletSpeed*100.0f);		
		// The queued value is the muzzle-to-target distance scaled by m_takeDamageRate, e.g. 20
		// units × 0.65 = 13. The hit status is read from the projectile.
		m_target.GetComponent<AI>().QueueProjectileToHit(a_damageAmount, l_projectile.gameObject, l_projectile.GetComponent<Projectile>().m_hitStatus, l_targetDistance*m_takeDamageRate, false);
		l_projectile.GetComponent<Projectile>().SetDirection(new Vector3(l_fireAtDir.x, 0.0f, l_fireAtDir.z));
		
		if( m_audioFire )
			Instantiate(m_audioFire, transform.position, transform.rotation);
		
		m_fireFromLeft = !m_fireFromLeft;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( !m_active )
			return;
		
		if( m_target )
			m_fireTimer += 1.0f * Time.deltaTime;
		
		if( m_target && m_turretHead )
		{
			// Only yaw changes: the look point uses the head's own height, so the head stays
			// level.
			m_turretHead.transform.LookAt(new Vector3(m_target.transform.position.x, m_turretHead.transform.position.y, m_target.transform.position.z));			
		
			if( animation.isPlaying )
				animation.Stop();
		}
		else if( !animation.isPlaying )
		{
			animation.CrossFade("idle");
		}
	}
}
