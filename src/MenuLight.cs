/*
 * Flickers a menu object on a timer: after a random wait it brightens its emissive material and
 * first child Light, holds for a random time, then dims and restarts.
 */
using UnityEngine;

public class MenuLight : MonoBehaviour
{
	// ---------
	// variables ...

	private bool m_lightsFlicker 				= false;
	private float m_flickerRandomNum			= 0.0f;
	private float m_flickerTimer				= 0.0f;
	
	/// <summary>
	/// Wait before the first brightening; later waits are drawn from 0.55 to 1.5 seconds.
	/// </summary>
	private float m_flickTimerWait				= 0.28f;
	
	// ---------
	// methods ...

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(m_flickTimerWait <= 0.0f)
		{
			m_flickTimerWait = Random.Range(0.55f,1.5f);
		}
	
		if(m_flickerTimer > m_flickTimerWait)
		{
			if(m_flickerRandomNum <= 0.0f)
			{
				AllLightsIntensity(0.4f, new Color(1.5f,1.5f,1.5f), 85);
				// This always exceeds any wait, so with a wait of 1.0 and 2.5 here the light is
				// bright from 1.0 s to 2.5 s.
				m_flickerRandomNum = Random.Range(1.55f,3.5f);
			}
		
            if(m_flickerTimer > m_flickerRandomNum)
			{
				AllLightsIntensity(0.1f, new Color(0.1f,0.1f,0.1f), 85);

				m_flickerTimer = 0.0f;
				m_flickerRandomNum = 0.0f;
				
				m_flickTimerWait = 0.0f;
			}
		}
		
		m_flickerTimer += Time.deltaTime * 1.0f;
	}
	
	private void AllLightsEnabled(bool a_value)
	{
		gameObject.renderer.material.SetColor("_Emission", new Color(0.0f,0.0f,0.0f));
	}

	/// <summary>
	/// Expects child 0 to carry a Light.
	/// </summary>
	private void AllLightsIntensity(float a_lightIndesity, Color a_objectColor, int a_lightRange)
	{
		gameObject.renderer.material.SetColor("_Emission", a_objectColor);
		gameObject.transform.GetChild(0).GetComponent<Light>().intensity = a_lightIndesity;
		gameObject.transform.GetChild(0).GetComponent<Light>().range = a_lightRange;
	}
	
}
