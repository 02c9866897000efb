using UnityEngine;
using System.Collections;

/// <summary>
/// On the Scripts object. While flickering it switches the registered lights on and off at random,
/// with their sparks; ending the flicker leaves them on.
/// </summary>
public class Lighting : MonoBehaviour
{
	public float m_switchDelayMax = 0.1f;
	public float m_flickerNowTimeMax = 1.5f;

	private ArrayList m_lights = new ArrayList();
	private ArrayList m_pfx = new ArrayList();
	private bool m_flicker = false;
	private float m_switchDelay = 0.0f;
	private float m_flickerNowTime = 0.0f;	//above 0 while a brief flicker runs

	public void RegisterLight(GameObject a_light)
	{
		m_lights.Add(a_light);
	}

	public void RegisterPFX(GameObject a_pfx)
	{
		m_pfx.Add(a_pfx);
	}

	public void SetLightsFlicker(bool a_value)
	{
		if(!a_value)
		{
			EndFlicker();
			return;
		}
		m_flicker = true;
		m_flickerNowTime = 0.0f;
	}

	/// <summary>
	/// A brief flicker, as when the power comes on.
	/// </summary>
	public void FlickerLightsNow()
	{
		//a zone's flicker already runs until he leaves
		if((m_flicker)&&(m_flickerNowTime <= 0.0f))
			return;
		m_flicker = true;
		m_flickerNowTime = m_flickerNowTimeMax;
	}

	public void EndFlicker()
	{
		m_flicker = false;
		m_flickerNowTime = 0.0f;
		foreach(GameObject go in m_lights)
			SwitchLight(go, true);
	}

	void SwitchLight(GameObject a_light, bool a_on)
	{
		if((a_light)&&(a_light.GetComponent<LightObject>().m_light))
			a_light.GetComponent<LightObject>().m_light.active = a_on;
	}

	void Update()
	{
		if(!m_flicker)
			return;
		if(m_flickerNowTime > 0.0f)
		{
			m_flickerNowTime -= Time.deltaTime;
			if(m_flickerNowTime <= 0.0f)
			{
				EndFlicker();
				return;
			}
		}
		m_switchDelay += Time.deltaTime;
		if(m_switchDelay < m_switchDelayMax)
			return;
		m_switchDelay = 0.0f;
		foreach(GameObject go in m_lights)
		{
			bool on = (Random.Range(0, 2) == 0);
			SwitchLight(go, on);
			if((go)&&(!on))
				go.GetComponent<LightObject>().Flicker();
		}
		foreach(GameObject go in m_pfx)
		{
			if((go)&&(go.GetComponent<PFXPool>())&&(Random.Range(0, 2) == 0))
				go.GetComponent<PFXPool>().SetActive(true);
		}
	}
}
