/*
 * Registers this light with the Lighting component on the object tagged Scripts. It keeps a spark
 * effect as a child, which Flicker activates through its PFXPool when it has one.
 */
using UnityEngine;

public class LightObject : MonoBehaviour
{
	public GameObject m_pfxSparks;
	private GameObject m_pfxSparksStore;
	public GameObject m_light;

	void Start()
	{
		if ( m_pfxSparks != null )
		{
			// The instance, not the prefab, is stored so Flicker reaches the child copy.
			m_pfxSparksStore = (GameObject)Instantiate( m_pfxSparks, transform.position, transform.rotation );
			m_pfxSparksStore.transform.parent = transform;
		}
		
		GameObject scripts = GameObject.FindWithTag( "Scripts" );
		scripts.GetComponent<Lighting>().RegisterLight( gameObject );
	}
	
	public void Flicker()
	{
		if ( m_pfxSparksStore != null )
		{
			if ( m_pfxSparksStore.GetComponent<PFXPool>() != null )
			{
				m_pfxSparksStore.GetComponent<PFXPool>().SetActive( true );
			}
		}
	}
}
