/*
 * Keeps the list of gun box spawn points and places one box at a time. Each GunBoxRandomPos adds
 * itself in Awake, which runs before this Start makes the first spawn. Every box that flies away
 * calls SpawnGunBox again. At least one position must be registered.
 */
using UnityEngine;
using System.Collections;

public class GunBoxController : MonoBehaviour
{
	private GameObject m_currentPos = null;
	
	private int m_currentPosIndex = 0;
	private int m_lastPosIndex = 0;
	private ArrayList m_positions = new ArrayList();
	public GameObject m_gunBox = null;
	private GameObject m_currentGunBox = null;
	
	public GameObject m_veryFirstSpawnPos = null;

	public void RegisterPosition( GameObject a_pos )
	{
		m_positions.Add( a_pos );	
	}
	
	void Start()
	{
		SpawnGunBox();
	}

	public void SpawnGunBox()
	{
		// This turns off the lights at the position just used.
		if ( m_currentPos != null )
		{
			m_currentPos.GetComponent<GunBoxRandomPos>().SwitchLights( false );
		}

		// The optional first position is used once and then cleared. Otherwise up to five rerolls
		// try to avoid repeating the last index, so with a single position the box always repeats.
		m_currentPosIndex = Random.Range( 0, m_positions.Count );
		GameObject currentPos = m_positions[ m_currentPosIndex ] as GameObject;
		
		if ( m_veryFirstSpawnPos != null )
		{
			currentPos = m_veryFirstSpawnPos;
			m_currentPosIndex = 0;
			m_veryFirstSpawnPos = null;
		}
		else if ( m_currentPosIndex == m_lastPosIndex )
		{
			for ( int i = 0; i < 5; ++i )
			{
				if ( m_currentPosIndex == m_lastPosIndex )
				{
					m_currentPosIndex = Random.Range( 0, m_positions.Count );
					currentPos = m_positions[ m_currentPosIndex ] as GameObject;
				}
			}
		}
		
		if ( m_gunBox != null )
		{
			m_currentGunBox = (GameObject)Instantiate( m_gunBox, currentPos.transform.position, currentPos.transform.rotation );
			
			m_currentPos = currentPos;
			m_currentPos.GetComponent<GunBoxRandomPos>().SwitchLights( true );
		}
		
		m_lastPosIndex = m_currentPosIndex;
	}
}
