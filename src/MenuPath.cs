/*
 * Walks the object around a looping list of node objects at a fixed speed, facing its direction of
 * travel, and plays a named animation whose rate scales with that speed.
 */
using UnityEngine;

public class MenuPath : MonoBehaviour
{
	// ---------
	// variables ...

	public GameObject[] m_pathNodes;
	private GameObject m_currentPathNode;
	private int m_pathNodeIndex;
	private float m_pathNodeThreshold		= 2.0f;
	
	public float m_speed					= 5.0f;
	public string m_animation				= "walk";
	
	// ---------
	// methods ...
	
	// Use this for initialization
	void Start ()
	{
		// With no nodes no target is set and Update leaves the object still.
		if(m_pathNodes.Length > 0)
		{
			m_currentPathNode = m_pathNodes[m_pathNodeIndex];
		}
		
		if(animation[m_animation])
		{
			animation.CrossFade(m_animation);
			// Speed 5 gives an animation rate of 0.5.
			animation[m_animation].speed = m_speed * 0.1f;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(m_currentPathNode)
		{
			Vector3 pos = transform.position;
			Vector3 dir = m_currentPathNode.transform.position - pos;
			float mag = dir.magnitude;
			
			dir = dir.normalized * (m_speed * Time.deltaTime);
			
			transform.position += dir;
			transform.forward = dir;
			
			// Within 2 units, measured before this step, the next node becomes the target,
			// wrapping to index 0 after the last.
			if(mag < m_pathNodeThreshold)
			{
				NextPathNode();
			}
		}
	}
	
	void NextPathNode()
	{
		if((m_pathNodeIndex + 1) >= m_pathNodes.Length)
		{
			m_pathNodeIndex = 0;
		}
		else
		{
			m_pathNodeIndex ++;
		}
		
		m_currentPathNode = m_pathNodes[m_pathNodeIndex];
	}
}
