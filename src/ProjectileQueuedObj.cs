/*
 * Holds the data for one queued projectile hit: damage, the projectile object, hit status,
 * distance to target, gun ID and whether the player fired it. SetProjectileQueuedObj fills the
 * first four in one call and reads the gun ID from the projectile's Projectile component. It does
 * not change the player flag.
 */
using UnityEngine;

public class ProjectileQueuedObj
{
    float m_damageAmount = 0;
    float m_distToTarget = 0.1f;
	/// <summary>
	/// Stays -1 until it is set, either directly or from the projectile.
	/// </summary>
	int m_gunID = -1; // 0 pistol, 1 shotgun, 2 carbine
	string m_hitStatus = string.Empty;
	GameObject m_projectile = null;
	/// <summary>
	/// Defaults to true and has to be set on its own, because the bulk setter does not touch it.
	/// </summary>
	bool m_isFromPlayer = true;
	
	public float GetDamageAmount()
	{
        return m_damageAmount;
	}

	public void SetDamageAmount(float a_damageAmount)
	{
        m_damageAmount = a_damageAmount;
	}
	
	public GameObject GetProjectile()
	{
		return m_projectile;
	}

	public void SetProjectile(GameObject a_projectile)
	{
		m_projectile = a_projectile;
	}
	
	public int GetGunID()
	{
		return m_gunID;
	}

	public void SetGunID(int a_gunID)
	{
		m_gunID = a_gunID;
	}

	public string GetHitStatus()
	{
		return m_hitStatus;
	}

	public void SetHitStatus(string a_hitStatus)
	{
		m_hitStatus = a_hitStatus;
	}

	public float GetDistanceToTarget ()
	{
		return m_distToTarget;
	}

	public void SetDistanceToTarget (float a_distToTarget)
	{
		m_distToTarget = a_distToTarget;
	}
	
	public void SetIsFromPlayer(bool a_isFromPlayer)
	{
		m_isFromPlayer = a_isFromPlayer;
	}
	
	public bool GetIsFromPlayer()
	{
		return m_isFromPlayer;
	}
	
	public void SetProjectileQueuedObj(float a_damageAmount, GameObject a_projectile, string a_hitStatus, float a_distToTarget)
	{
		SetDamageAmount(a_damageAmount);
		SetProjectile(a_projectile);
		SetHitStatus(a_hitStatus);
		SetDistanceToTarget(a_distToTarget);
		// The projectile must be non-null and carry a Projectile component; otherwise this throws
		// after the other four fields are already set.
		SetGunID(a_projectile.GetComponent<Projectile>().GetGunID());
	}
}
