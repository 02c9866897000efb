/*
 * Marks a spawn point. It registers itself with the GunBoxController in Awake, and it turns its
 * listed bulbs on or off, skipping empty slots.
 */
using UnityEngine;

public class GunBoxRandomPos : MonoBehaviour
{
	public GameObject[] m_lightBlubs;
	
	void Awake()
	{ 
		GameObject gunBoxController = 
			GameObject.FindWithTag( "GunBoxController" );
		gunBoxController.GetComponent<GunBoxController>().RegisterPosition( gameObject );
	}
	
	public void SwitchLights(bool a_on)
	{
		for(int i = 0; i < m_lightBlubs.Length; i++)
		{
			GameObject lightBulb = m_lightBlubs[i];
			if(lightBulb != null)
			{
				lightBulb.GetComponent<LightBulb>().LightSwitch(a_on);
			}
		}
	}
}
