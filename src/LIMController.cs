/*
 * Creates one instance of each listed prefab at its own position in Start. On the first Update it
 * destroys them all and removes this component, so the instances exist for about one frame.
 */
using UnityEngine;
using System.Collections;

public class LIMController : MonoBehaviour
{
	public GameObject[] m_ObjectsToLoadInMemory = null;
	
	ArrayList m_objectInMemory = new ArrayList();
	
	void Start()
	{
		foreach ( GameObject gObj in m_ObjectsToLoadInMemory )
		{
			GameObject inMem = (GameObject)Instantiate( gObj, transform.position, transform.rotation );
			m_objectInMemory.Add( inMem );
		}
	}
	
	void Update()
	{
		for ( int i = 0; i < m_objectInMemory.Count; ++i )
		{
			GameObject inMem = m_objectInMemory[i] as GameObject;
			Destroy( inMem );	
		}
		
		Destroy( this );
	}
}
