using UnityEngine;

/// <summary>
/// A pooled effect: it emits while active, then stops after m_activeTimeMax seconds.
/// </summary>
public class PFXPool : MonoBehaviour
{
	public float m_activeTimeMax = 0.5f;

	private bool m_active = false;
	private float m_activeTime = 0.0f;

	public bool IsActive()
	{
		return m_active;
	}

	public void SetActive(bool a_active)
	{
		m_active = a_active;
		m_activeTime = 0.0f;
		if(particleEmitter)
			particleEmitter.emit = a_active;
	}

	void Update()
	{
		if(!m_active)
			return;
		m_activeTime += Time.deltaTime;
		if(m_activeTime >= m_activeTimeMax)
			SetActive(false);
	}
}
