/*
 * Holds a stock of droppable items for the player: one item instance waits parented to this object
 * and is released at the player's feet on Fire. Start applies an unlocked double-ammo item, fills
 * m_ammoStore and spawns the first waiting item; each Fire then uses that item and spawns the next
 * until the stock runs out. m_isFiring allows only one drop until Update sees Gameplay report that
 * firing stopped, and Update keeps an idle waiting item at this object's position.
 */
using UnityEngine;

public class Drop : MonoBehaviour {
	public float m_ammo = 3.0f;
	public bool m_usesAmmo = true;
	public float m_fireDelay;
	public Vector3 m_offsetGun = new Vector3(0,0,0);
	private Vector3 m_nullVector = new Vector3(0,0,0);
	private int m_indexID;
	/// <summary>
	/// Remaining count, filled from m_ammo in Start and lowered by one per drop; m_ammo stays the
	/// capacity that IsAmmoFull compares against.
	/// </summary>
	private float m_ammoStore;
	private bool m_outOfAmmo = false;
	private bool m_isFiring = false;
	public GameObject m_dropItem;
	private GameObject m_dropItemStore;
	private GameObject m_player;
	private string m_doubleAmmoItemID = "com.galderen.deadonarrival.doubleammo";
	private bool m_beingUsed;
	private GameObject m_scriptsObject;

	public void SetIndexID( int a_indexID ) {
		m_indexID = a_indexID;
	}
	
	public int GetIndexID() {
		return m_indexID;
	}

	public float GetAmmo() {
		return m_ammoStore;
	}

	public bool IsOutOfAmmo() {
		if( m_ammoStore <= 0.0f ) return true;
		return false;
	}
	
	public void SetPlayer( GameObject a_player ) {
		m_player = a_player;
	}

	public void SetBeingUsed( bool a_value ) {
		m_beingUsed = a_value;
	}

	public bool GetBeingUsed() {
		return m_beingUsed;
	}

	/// <summary>
	/// Adds the offset to the local position on every call, so calling it again moves the gun
	/// further; a zero offset leaves it in place.
	/// </summary>
	public void RepositionGun() {
		if( m_offsetGun != m_nullVector ) {
			Vector3 l_position = transform.localPosition;
			l_position.x += m_offsetGun.x;
			l_position.y += m_offsetGun.y;
			l_position.z += m_offsetGun.z;
			transform.localPosition = l_position;
		}
		CheckFireDelay();
	}

	public bool IsAmmoFull() {
		if( m_ammoStore == m_ammo ) return true;
		return false;
	}

	public void Fire( GameObject a_player, GameObject a_target ) {
		if( m_outOfAmmo ) return;
		
		m_player = a_player;
		
		// Fire if player is not firing
		if( !m_isFiring ) {
			if( m_dropItem && m_dropItemStore ) {
				// Set the position of the drop item
				m_dropItemStore.transform.position = new Vector3( m_player.transform.position.x, 1.0f, m_player.transform.position.z );
				m_dropItemStore.transform.rotation = Quaternion.identity;
				int l_degree = Random.Range( 0, 360 );
				m_dropItemStore.transform.Rotate( Vector3.up, l_degree  );

				// Activate Weapon
				m_dropItemStore.GetComponent<DropItem>().SetIndexID( m_indexID );
				m_dropItemStore.GetComponent<DropItem>().Use();
				
				// Unparent Bullet from Gun
				m_dropItemStore.transform.parent = null;
				// Items with index 12 or 13 are also handed to the player through
				// RegisterProximityMine or RegisterChemicalBomb.
				if( m_indexID == 12 ) {
					m_player.GetComponent<Player>().RegisterProximityMine( m_dropItemStore );
				}
				else if( m_indexID == 13 ) {
					m_player.GetComponent<Player>().RegisterChemicalBomb( m_dropItemStore );
				}
				
				// Reduce ammo counter
				m_ammoStore--;
				// With m_ammo 3, the third drop takes the store to 0, marks the weapon out of ammo
				// and makes the player switch weapon focus; earlier drops spawn the next waiting
				// item instead.
				if( m_ammoStore <= 0 ) {
					m_ammoStore = 0.0f;
					m_outOfAmmo = true;
					if( m_player ) {
						m_player.GetComponent<Player>().SwitchWeaponFocus( true, true );
					}
				}
				// Create new bullet
				else {
					m_dropItemStore = Instantiate( m_dropItem, transform.position, transform.rotation ) as GameObject;
					m_dropItemStore.transform.parent = transform;
				}
			}
		}
			
		// Player is firing
		m_isFiring = true;
	
		// Update the weapon HUD
		if( m_player ) {
			m_player.GetComponent<Player>().WeaponsStatsDisplay();
		}	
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

	// Use this for initialization
	void Start () {
		RepositionGun();
		m_scriptsObject = GameObject.FindWithTag("Scripts");
		
		// Update bullet
		GameObject l_constantObj = GameObject.FindWithTag("ConstantObj");
		if( l_constantObj ) {
			// Checked before m_ammoStore is filled, so an unlocked double-ammo item starts the
			// stock doubled, e.g. 3 becomes 6.
			if( l_constantObj.GetComponent<ConstantObj>().CheckItemZBucksIsUnlocked( m_doubleAmmoItemID ) ) {
				m_ammo = m_ammo * 2.0f;
				m_player = GameObject.FindWithTag("Player");
				if( m_player ) {
					m_player.GetComponent<Player>().WeaponsStatsDisplay();
				}
			}
		}
		
		// Set bullet
		m_ammoStore = m_ammo;
		
		// Instantiate bullet properties
		m_player = GameObject.FindWithTag("Player");
		m_dropItemStore = Instantiate( m_dropItem, transform.position, transform.rotation ) as GameObject;
		m_dropItemStore.transform.parent = transform;
		if( m_player ) {
			m_player.GetComponent<Player>().WeaponsStatsDisplay();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Trigger for player fire
		if( m_scriptsObject && m_scriptsObject.GetComponent<Gameplay>().GetStoppedFiring() && m_isFiring ) {
			m_isFiring = false;
		}
		
		// Update bullet position
		if( m_dropItemStore && m_dropItemStore.GetComponent<DropItem>() ) {
			if( m_dropItemStore.GetComponent<DropItem>().GetPhase() == "idle" ) {
				m_dropItemStore.transform.position = transform.position;
			}
		}
	}
}
