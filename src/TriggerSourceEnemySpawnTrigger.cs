/*
 * On the player's first entry, wakes every listed destination with true.
 */
using UnityEngine;

public class TriggerSourceEnemySpawnTrigger : MonoBehaviour 
{
	public GameObject[] m_gameObjectTriggers;

	private bool m_triggerFired = false;

	public void FireTrigger(bool a_value)
	{
		// m_triggerFired makes this act at most once, even when called directly.
		if((m_gameObjectTriggers.Length > 0)&&(!m_triggerFired))
		{
			foreach(GameObject go in m_gameObjectTriggers)
			{
				go.GetComponent<TriggerDestEnemySpawnTrigger>().Wake(a_value);
			}
			m_triggerFired = true;
		}
	}

	void OnTriggerEnter(Collider a_collider)
	{
		if(a_collider.gameObject.tag == "Player")
			FireTrigger(true);
	}
}
