using UnityEngine;
using System.Collections;

/// <summary>
/// Keeps a fixed pool of particle objects parked off screen so effects are reused and not created
/// each time.
/// </summary>
public class PFXController : MonoBehaviour {
	public GameObject m_pfxObject;
	
	private int m_pfxObjectIndex = 0;
	private int m_pfxObjectPoolAmount = 20;
	private ArrayList m_pfxObjectPool = new ArrayList();
	
	private Vector3 m_offScreenPos = new Vector3(0, -100, 0);
	
	private void PushPFXObject ( Vector3 a_pos ) {
		if (m_pfxObjectIndex < (m_pfxObjectPool.Count - 1)) { //Ensure index is still within bounds
			// Scans from the start and reuses the first inactive object. If all 20 are active,
			// nothing is emitted.
			for (int i = 0; i < m_pfxObjectPoolAmount; i++) { //Iterate the pool for an inactive object
				GameObject PFX = m_pfxObjectPool[i] as GameObject; //Cast
				if (!PFX.GetComponent<PFXPool>().IsActive()) {
					PFX.transform.position = a_pos; //Set the position, it will be removed by the pop function
					PFX.GetComponent<PFXPool>().SetActive(true);
					
					PFX.particleEmitter.emit = true;
					break;
				}
			}
		}
	}
	
	public void PopPFXObject ( GameObject a_gameObject ) { //Pop and refresh the object
		// Parks the object off screen with emission off, ready for reuse.
		a_gameObject.transform.position = m_offScreenPos;
		a_gameObject.particleEmitter.emit = false;
	}
	
	// Use this for initialization
	void Awake () {
		// Fills the pool once at startup with 20 copies, each placed off screen with emission off.
		for (int i = 0; i < m_pfxObjectPoolAmount; i++) {
			//First instantiate the PFX
			GameObject pfx = Instantiate(m_pfxObject, m_offScreenPos, transform.rotation) as GameObject;
			//Now stop it emitting
			pfx.particleEmitter.emit = false;
			//And then push it into the pool
			m_pfxObjectPool.Add(pfx);
		}
	}
}
