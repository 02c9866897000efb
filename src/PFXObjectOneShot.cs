/*
 * Shrinks this object's x and z scale at m_scaleVal per second and pulls it toward its parent at
 * m_posXVal per second. It destroys itself once more than .05 seconds have passed and x or z scale
 * has reached zero. When SetFollow has supplied an object, that object's position replaces this
 * one on every frame.
 */
using UnityEngine;

public class PFXObjectOneShot : MonoBehaviour {
	private float m_scaleVal = 17.5f;
	private float m_posXVal = 7;
	private bool m_init = false;
	private float m_timeToShowFor = 0;
	private float m_timeToShowForMax = .05f;

	private Vector3 m_scale = new Vector3(0, 0, 0);
	
	private GameObject m_follow;
	
	// Use this for initialization
	void Start () {
		m_scale = transform.localScale;
	}
	
	public void SetFollow ( GameObject a_follow ) {
		m_follow = a_follow;
	}
	
	// Update is called once per frame
	void Update () {
		// From a starting x scale of 1, at 17.5 per second the scale reaches 0 in about 0.057
		// seconds.
		m_scale.x -= m_scaleVal * Time.deltaTime;
		if (m_scale.x < 0) {
			m_scale.x = 0;
		}
		if (m_scale.y < 0) {
			m_scale.y = 0;
		}
		
		m_scale.z -= m_scaleVal * Time.deltaTime;
		if (m_scale.z < 0) {
			m_scale.z = 0;
		}
		transform.localScale = m_scale;
		
		Vector3 pos = transform.position;
		Vector3 direction = pos - transform.parent.position;
		pos -= direction.normalized * (m_posXVal * Time.deltaTime);
		transform.position = pos;
		
		m_timeToShowFor += 1f * Time.deltaTime;
		if (m_timeToShowFor > m_timeToShowForMax) {
			if (m_scale.x <= 0 || m_scale.z <= 0) {
				Kill ();
			}
		}
		
		if (m_follow) {
			transform.position = m_follow.transform.position;
		}
	}

	void Kill () {
		Destroy(particleEmitter);
		Destroy(gameObject);
		Destroy(this);
	}
}
