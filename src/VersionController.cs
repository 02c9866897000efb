/*
 * Removes its own object at start when the build's web setting doesn't match m_notForWeb, unless
 * m_debugMode is set; without a Scripts-tagged object, the object always stays.
 */
using UnityEngine;

public class VersionController : MonoBehaviour 
{
	public bool m_debugMode = false;
	public bool m_notForWeb = true;
	
	// Use this for initialization
	void Start () 
	{		
		GameObject l_scripts = GameObject.FindWithTag("Scripts");
		if( l_scripts )
		{		
			if( m_notForWeb )
			{
				if( l_scripts.GetComponent<GameSettings>().IsForWeb() && !m_debugMode )
				{
					Destroy(gameObject);
					return;
				}
			}
			else
			{
				if( !l_scripts.GetComponent<GameSettings>().IsForWeb() && !m_debugMode )
				{
					Destroy(gameObject);
					return;
				}
			}
		}
	}
}
