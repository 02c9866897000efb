using UnityEngine;

/// <summary>
/// An effect left to expire: once m_timerEnabled is set it counts down, then destroys its object.
/// </summary>
public class PFXTimed : MonoBehaviour
{
	public bool m_timerEnabled = false;
	public float m_timeMax = 2.0f;

	private float m_time = 0.0f;

	void Update()
	{
		if(!m_timerEnabled)
			return;
		m_time += Time.deltaTime;
		if(m_time >= m_timeMax)
			Destroy(gameObject);
	}
}
