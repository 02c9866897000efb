using UnityEngine;

/// <summary>
/// Weapon that fires projectiles at the player's target the way Turret.Fire does: the hit is
/// queued on the enemy and lands about when the shot arrives. Shots come from a clip that reloads
/// from the ammo left.
/// </summary>
public class Gun : MonoBehaviour {
	public float m_ammo = 60.0f;
	public float m_clipSize = 12.0f;
	public bool m_usesAmmo = true;
	public float m_fireDelay = 0.2f;
	public float m_reloadTime = 1.0f;
	public float m_damage = 2.0f;
	public float m_range = 20.0f;
	public float m_bulletSpeed = 50.0f;
	/// <summary>
	/// The hit's delay is distance times this; AI runs it down 25 a second, so 0.5 suits a speed of 50.
	/// </summary>
	public float m_takeDamageRate = 0.5f;
	public Vector3 m_offsetGun = new Vector3(0,0,0);
	public GameObject m_projectile;
	public GameObject m_audioFire;
	private Vector3 m_nullVector = new Vector3(0,0,0);
	private int m_indexID;
	private float m_ammoStore;
	private float m_clipStore;
	private float m_fireTimer;
	private float m_reloadTimer;
	private bool m_reloading = false;
	private GameObject m_player;
	public string m_doubleAmmoItemID = string.Empty;	//the store item that doubles the ammo when unlocked

	public void SetIndexID( int a_indexID ) {
		m_indexID = a_indexID;
	}

	public float GetAmmo() {
		return m_ammoStore;
	}

	public float GetClip() {
		return m_clipStore;
	}

	public bool IsOutOfAmmo() {
		if( m_ammoStore <= 0.0f ) return true;
		return false;
	}

	public void SetPlayer( GameObject a_player ) {
		m_player = a_player;
	}

	public void RepositionGun() {
		if( m_offsetGun != m_nullVector ) {
			transform.localPosition += m_offsetGun;
		}
		CheckFireDelay();
	}

	public bool IsAmmoFull() {
		if( m_ammoStore == m_ammo ) return true;
		return false;
	}

	public void Fire( GameObject a_player, GameObject a_target ) {
		m_player = a_player;
		if( m_reloading || m_fireTimer < m_fireDelay ) return;
		if( m_usesAmmo && m_clipStore <= 0.0f ) {
			Reload();
			return;
		}
		m_fireTimer = 0.0f;

		// Without a live target the shot flies straight ahead to the end of its range
		Vector3 l_fireAtDir = m_player.transform.forward * m_range;
		if( a_target && a_target.GetComponent<AI>() && !a_target.GetComponent<AI>().IsDead() ) {
			l_fireAtDir = a_target.transform.position - transform.position;
		}
		else {
			a_target = null;
		}
		l_fireAtDir.y = 0.0f;
		float l_targetDistance = l_fireAtDir.magnitude;

		GameObject l_projectile = Instantiate( m_projectile, transform.position, transform.rotation ) as GameObject;
		l_projectile.GetComponent<Projectile>().m_gunID = m_indexID;
		l_projectile.GetComponent<Projectile>().SetHitPos( transform.position + l_fireAtDir + (l_fireAtDir.normalized*6.5f) );
		if( a_target ) {
			a_target.GetComponent<AI>().QueueProjectileToHit( m_damage, l_projectile, l_projectile.GetComponent<Projectile>().m_hitStatus, l_targetDistance*m_takeDamageRate, true );
		}
		l_projectile.GetComponent<Projectile>().SetDirection( l_fireAtDir.normalized*(m_bulletSpeed*100.0f) );

		if( m_audioFire ) {
			Instantiate( m_audioFire, transform.position, transform.rotation );
		}

		if( m_usesAmmo ) {
			m_clipStore--;
			m_ammoStore--;
		}
		m_player.GetComponent<Player>().WeaponsStatsDisplay();
	}

	/// <summary>
	/// Refills the clip from the ammo left after m_reloadTime; nothing to do with a full clip.
	/// </summary>
	public void Reload() {
		if( m_reloading || m_clipStore >= m_clipSize || m_clipStore >= m_ammoStore ) return;
		m_reloading = true;
		m_reloadTimer = 0.0f;
	}

	private void CheckFireDelay() {
		// Update Thumb control
		GameObject l_thumbStick = GameObject.FindWithTag("ThumbRight");
		if( l_thumbStick ) {
			l_thumbStick.GetComponent<ThumbRight>().SetFireDelay( m_fireDelay );
		}

		// Update Xperia control
		GameObject l_xperiaObject = GameObject.FindWithTag("XperiaController");
		if( l_xperiaObject ) {
			l_xperiaObject.GetComponent<XperiaControls>().SetFireDelay( m_fireDelay );
		}
	}

	void Awake () {
		// Filled here, so the player can read the ammo as soon as he holds the gun
		GameObject l_constantObj = GameObject.FindWithTag("ConstantObj");
		if( l_constantObj && l_constantObj.GetComponent<ConstantObj>().CheckItemZBucksIsUnlocked( m_doubleAmmoItemID ) ) {
			m_ammo = m_ammo * 2.0f;
		}
		m_ammoStore = m_ammo;
		m_clipStore = Mathf.Min( m_clipSize, m_ammoStore );
		m_fireTimer = m_fireDelay;
	}

	void Start () {
		RepositionGun();
	}

	void Update () {
		m_fireTimer += Time.deltaTime;

		if( m_reloading ) {
			m_reloadTimer += Time.deltaTime;
			if( m_reloadTimer >= m_reloadTime ) {
				m_reloading = false;
				m_clipStore = Mathf.Min( m_clipSize, m_ammoStore );
				if( m_player ) {
					m_player.GetComponent<Player>().WeaponsStatsDisplay();
				}
			}
		}
	}
}
