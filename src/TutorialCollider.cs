using UnityEngine;

/// <summary>
/// Trigger zone that opens one tutorial topic the first time an object with the m_target tag
/// enters, then removes itself and the linked objects.
/// </summary>
public class TutorialCollider : MonoBehaviour 
{
	public GameObject[] m_killObjectsOnDestroy;
	public string m_target = "Enemy";
	public string m_status = "doors";
	
	void OnTriggerEnter(Collider a_object)
	{
		if(enabled && a_object.tag == m_target)
		{
			GameObject.FindWithTag("Scripts").GetComponent<TutorialController>().TutorialStatus(m_status);
			// Disabling and removing the zone keeps it from firing again, even in the same step.
			Kill();
		}
	}
	
	void Kill()
	{
		enabled = false;
		foreach(GameObject l_killObject in m_killObjectsOnDestroy)
		{
			Destroy(l_killObject);
		}
		
		Destroy(gameObject);
	}
}
