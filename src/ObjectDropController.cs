using UnityEngine;

/// <summary>
/// Drops power-ups when enemies die and runs the timed bullet time and instant kill modes,
/// including the two HUD icon slots.
/// </summary>
public class ObjectDropController : MonoBehaviour {
	public GameObject[] m_dropObjects; //The array of possible drops
	
	public GameObject m_iconBulletTime; //The icon for the bullet time icon
	public GameObject m_iconInstantKill; //The icon for the instant kill icon
	
	/// <summary>
	/// Compared against a roll from 0 to 99 using &lt;=, so the default 5 lets rolls 0 to 5
	/// through, which is six drops in a hundred.
	/// </summary>
	public float m_dropPercentage = 5;
	
	/// <summary>
	/// Each field holds the live pickup of one kind. A destroyed instance tests as false, so the
	/// slot frees up once the pickup is collected or expires.
	/// </summary>
	private GameObject m_dropObjectBulletTime; //If one currently select, then will not drop anymore one apart from the ID the same
	private GameObject m_dropObjectMaxAmmo;
	private GameObject m_dropObjectInstantKill;
	
	private bool m_bulletTimeActive = false;
	public float m_bulletTimeTimerMax = 5; //How long the bullet time will be active on seconds
	private float m_bulletTimeTimer = 0;
	
	private bool m_instantKillActive = false;
	public float m_instantKillTimerMax = 10; //How long the instant kill will be active on seconds
	private float m_instantKillTimer = 0;
	
	private GameObject m_firstPos;
	
	public bool GetInstantKillActive () {
		return m_instantKillActive;
	}
	
	// Use this for initialization
	void Start () {
		m_iconBulletTime.renderer.enabled = false;
		m_iconInstantKill.renderer.enabled = false;
		// The bullet time icon starts in the first slot, and this field always points at whichever
		// icon is in that slot.
		m_firstPos = m_iconBulletTime;
	}
	
	/// <summary>
	/// Calling this again while bullet time is already active restarts the timer from zero, so the
	/// mode lasts a full period from the latest pickup.
	/// </summary>
	public void ActivateBulletTime () {
		CheckIconPositions(m_iconBulletTime); //Check correct position if one is already selected
		
		m_bulletTimeActive = true;
		// Time.deltaTime shrinks with timeScale, so both timers in Update run slower here. The
		// default 5 second bullet time lasts 5 / 0.4 = 12.5 real seconds.
		Time.timeScale = .4f; //Bullet time mode
		
		m_bulletTimeTimer = 0;
		
		m_iconBulletTime.renderer.enabled = true;
	}
	
	public void ActivateInstantKill () {
		CheckIconPositions(m_iconInstantKill); //Check correct position if one is already selected
		
		m_instantKillActive = true;
		
		m_instantKillTimer = 0;
		
		m_iconInstantKill.renderer.enabled = true;
	}
	
	/// <summary>
	/// If the icon in the first slot is hidden, the newly shown icon swaps places with it so the
	/// first slot is never left empty while the other icon shows. Callers must set the renderer
	/// states before calling this.
	/// </summary>
	void CheckIconPositions (GameObject a_icon) {
		if (m_firstPos != a_icon) { //If it exists
			if (!m_firstPos.renderer.enabled) { //And it's not enabled
				Vector3 tempPos = a_icon.transform.position; //Set the new slot to the old slot
				a_icon.transform.position = m_firstPos.transform.position;
				m_firstPos.transform.position = tempPos; //Set the old slot to the new slot
				m_firstPos = a_icon; //Now set the firstPos to the new one
			}
		}
	}
	
	public void DropObject (Vector3 a_dropPosition) {
		//Check chance
		
		int dropRoll = Random.Range(0, 100);
		// A drop of a given kind is skipped while an earlier one of that kind is still on the
		// ground, so at most one pickup of each kind exists at a time.
		if (dropRoll <= m_dropPercentage) {
			//Drop the object
			
			int dropObjIndex = Random.Range(0, m_dropObjects.Length); //Get a random drop object
			GameObject dropObj = m_dropObjects[dropObjIndex];
			
			bool alreadyOnGround = false;
			
			//If object selected already
			if (m_dropObjectBulletTime) {
				if (m_dropObjectBulletTime.GetComponent<ObjectDropType>().m_dropObjectID == dropObj.GetComponent<ObjectDropType>().m_dropObjectID) {
					alreadyOnGround = true;
				}
			}
			if (m_dropObjectMaxAmmo) {
				if (m_dropObjectMaxAmmo.GetComponent<ObjectDropType>().m_dropObjectID == dropObj.GetComponent<ObjectDropType>().m_dropObjectID) {
					alreadyOnGround = true;
				}
			}
			if (m_dropObjectInstantKill) {
				if (m_dropObjectInstantKill.GetComponent<ObjectDropType>().m_dropObjectID == dropObj.GetComponent<ObjectDropType>().m_dropObjectID) {
					alreadyOnGround = true;
				}
			}
			
			//Else if no one selected
			if (!alreadyOnGround) {
				GameObject go = Instantiate(dropObj, a_dropPosition, dropObj.transform.rotation) as GameObject;
				
				//Time bullet ID is 1, max ammo ID is 2
				if (go.GetComponent<ObjectDropType>().m_dropObjectID == 1) {
					m_dropObjectBulletTime = go;
				}
				else if (go.GetComponent<ObjectDropType>().m_dropObjectID == 2) {
					m_dropObjectMaxAmmo = go;
				}
				else if (go.GetComponent<ObjectDropType>().m_dropObjectID == 3) {
					m_dropObjectInstantKill = go;
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		//Bullet time mode
		if (m_bulletTimeActive) {
			m_bulletTimeTimer += 1f * Time.deltaTime;
			if (m_bulletTimeTimer >= m_bulletTimeTimerMax) {
				//End bullet time mode
				m_bulletTimeActive = false;
				Time.timeScale = 1f;
				m_bulletTimeTimer = 0;
				
				// The icon is hidden before the call below so the instant kill icon can move into
				// the first slot it frees.
				m_iconBulletTime.renderer.enabled = false;
				
				CheckIconPositions(m_iconInstantKill);
			}
		}
		
		//Instant kill mode
		if (m_instantKillActive) {
			m_instantKillTimer += 1f * Time.deltaTime;
			if (m_instantKillTimer >= m_instantKillTimerMax) {
				m_instantKillActive = false;
				m_instantKillTimer = 0;
				
				m_iconInstantKill.renderer.enabled = false;
				
				CheckIconPositions(m_iconBulletTime);
			}
		}
	}
}
