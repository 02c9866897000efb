using UnityEngine;

public class PlayerTargetLock : MonoBehaviour
{
	public GameObject m_parent; 

	public void SetParent(GameObject a_parent)
	{
		m_parent = a_parent;
	}

	void OnTriggerStay(Collider other)
	{
		if (other.gameObject.tag == "Enemy")
		{
			// There can't be anything inbetween

			// Check if anything is standing inbetween
			RaycastHit hit = new RaycastHit();
			Vector3 start = m_parent.transform.position;
			Vector3 end = other.gameObject.transform.position;
			// Only colliders on layer 9 block line of sight to the enemy.
			int layerMask = 1 << 9;
			if (Physics.Linecast(start, end, out hit, layerMask))
			{
				// Something inbetween: a locked target hidden now is dropped
				if (m_target == other.gameObject)
					m_target = null;
			}
			else
			{
				// nothing inbetween . Set player target
				m_parent.GetComponent<Player>().SetTarget(other.gameObject);
				m_target = other.gameObject;
			}
		}

		// If the frame is new, set the target to null
		if (m_frameCountPrev < Time.frameCount)
		{
			// Runs at most once per frame, on the first trigger stay. It clears the player's
			// target unless the stored target is this collider.
			m_frameCountPrev = Time.frameCount;
			// reset Player target
			if (m_target != other.gameObject)
				m_parent.GetComponent<Player>().SetTarget(null);
		}
	}
	
	int m_frameCountPrev = 0;
	GameObject m_target;
}
