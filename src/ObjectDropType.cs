using UnityEngine;

/// <summary>
/// A pickup on the ground. It spins, flashes near the end of its life and fires its effect when the
/// player touches it.
/// </summary>
public class ObjectDropType : MonoBehaviour {
	public int m_dropObjectID; //1 for time, 2 for ammo
	
	private GameObject m_ObjectDropController;
	private float m_onScreenTime = 0; //Flash when about to dissapear
	
	public GameObject m_pickupPFX;
	public GameObject m_SFXPickup;
	public GameObject m_audioVoiceOver;
	
	public float m_flashSpeed = 1;
	public bool m_rotateUp = true;
	
	private Color m_tintColor = new Color(1, .27f, 0, 1);
	private bool m_decrease = true;

	/// <summary>
	/// With these defaults the pickup stays steady for 9 seconds, flashes from 9 to 12 seconds,
	/// then is removed.
	/// </summary>
	private float m_onScreenTimeMax = 12; //When the object will be destroyed
	private float m_onScreenTimeFlash = 3; //The flashing part before the object completeley disappears
	
	// Use this for initialization
	void Start () {
		m_ObjectDropController = GameObject.FindWithTag("ObjectDropController");
	}
	
	public void ActivateObject () {
		// With no controller found the pickup is neither applied nor removed.
		if (!m_ObjectDropController) {
			return;
		}
		
		//Call the appropriate function from the controller
		switch (m_dropObjectID) {
		case 1: //Bullet Time
			m_ObjectDropController.GetComponent<ObjectDropController>().ActivateBulletTime();
			break;
		case 2: //Max Ammo
			GameObject.FindWithTag("Player").GetComponent<Player>().MaxAmmo();
			break;
		case 3: //Instant Kill
			m_ObjectDropController.GetComponent<ObjectDropController>().ActivateInstantKill();
			break;
		}
		
		//Play audio
		if (m_audioVoiceOver && m_SFXPickup) {
			Instantiate(m_SFXPickup, transform.position, transform.rotation);
			Instantiate(m_audioVoiceOver, transform.position, transform.rotation);
		}
		
		//Kill the object
		Kill();
	}
	
	// Update is called once per frame
	void Update () {
		//Rotate around up axis
		if (m_rotateUp) {
			transform.Rotate(Vector3.up, 15f * Time.deltaTime);
		}
		else {
			transform.Rotate(Vector3.forward, 15f * Time.deltaTime);
		}
		
		//Kill object off if on screen too long
		m_onScreenTime += 1f * Time.deltaTime;
		// Alpha falls and rises at m_flashSpeed per second. At the default 1, each fade lasts
		// about a second, and alpha can slightly overshoot 0 or 1 before it turns around.
		if (m_onScreenTime > (m_onScreenTimeMax - m_onScreenTimeFlash)) {
			//Flash
			if (m_decrease) {
				m_tintColor.a -= m_flashSpeed * Time.deltaTime;
				if (m_tintColor.a < 0) {
					m_decrease = false;
				}
			}
			else {
				m_tintColor.a += m_flashSpeed * Time.deltaTime;
				if (m_tintColor.a > 1) {
					m_decrease = true;
				}
			}
			
			renderer.material.SetColor("_TintColor", m_tintColor);
		}
		if (m_onScreenTime > m_onScreenTimeMax) {
			Kill();
		}
	}

	void Kill () {
		//Spawn pfx
		if (m_pickupPFX) {
			Instantiate(m_pickupPFX, transform.position, transform.rotation);
		}
		Destroy(gameObject);
		Destroy(this);
	}
	
	void OnTriggerEnter (Collider a_object) {
		// Only colliders tagged Player collect the pickup.
		if (a_object.tag == "Player") {
			ActivateObject();
		}
	}
}
