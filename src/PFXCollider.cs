/*
 * Spawns m_pfxSpawnObject at m_spawnPos, or else at this object's position, with this object's
 * rotation, and can parent it here. With m_spawnEveryHit, every SpawnPFX call spawns one;
 * otherwise a call spawns one only when no earlier instance still exists.
 */
using UnityEngine;

public class PFXCollider : MonoBehaviour {
	public GameObject m_pfxSpawnObject;
	public bool m_spawnEveryHit;
	public GameObject m_spawnPos;
	public bool m_attachToParent;
	private GameObject m_pfxSpawnObjectStore;
	
	public void SpawnPFX () {
		if (m_pfxSpawnObject) {
			Vector3 spawnPos = transform.position;
			if (m_spawnPos) {
				spawnPos = m_spawnPos.transform.position;
			}
			if (m_spawnEveryHit) {
				m_pfxSpawnObjectStore = Instantiate(m_pfxSpawnObject, spawnPos, transform.rotation) as GameObject;
				if (m_attachToParent) {
					m_pfxSpawnObjectStore.transform.parent = transform;
				}
			}
			else {
				// A destroyed instance tests false, so the next call can spawn again.
				if (!m_pfxSpawnObjectStore) {
					m_pfxSpawnObjectStore = Instantiate(m_pfxSpawnObject, spawnPos, transform.rotation) as GameObject;
					if (m_attachToParent) {
						m_pfxSpawnObjectStore.transform.parent = transform;
					}
				}
			}
		}
	}
}
