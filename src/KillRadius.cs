/*
 * Tracks enemies inside its trigger volume. On request, it splits a fixed amount of splash damage
 * among them and unlocks achievements based on how many end at zero health or below.
 */
using UnityEngine;
using System.Collections;

public class KillRadius : MonoBehaviour
{
	private ArrayList m_inRadius = new ArrayList();
	public float m_damage = 1;
	
	void OnTriggerEnter( Collider other )
	{
		if ( other.gameObject.tag == "Enemy" )
		{
			m_inRadius.Add( other.gameObject );	
		}
	}
	
	void OnTriggerExit( Collider other )
	{
		if ( other.gameObject.tag == "Enemy" )
		{
			m_inRadius.Remove( other.gameObject );
		}
	}
	
	public void DamageSurroundEnemies()
	{
		int numKilled = 0;
		
		// Enemies destroyed inside get no OnTriggerExit
		for ( int i = m_inRadius.Count - 1; i >= 0; --i )
		{
			// Destroyed objects compare equal to null through Unity's overloaded equality. Walking
			// backwards keeps RemoveAt from shifting entries that have not been checked yet.
			if ( ( m_inRadius[i] as GameObject ) == null )
			{
				m_inRadius.RemoveAt( i );
			}
		}
		
		for ( int i = 0; i < m_inRadius.Count; ++i )
		{
			GameObject enemy = m_inRadius[i] as GameObject;
			
			if ( enemy != null )
			{
				if ( enemy.GetComponent<AI>() != null )
				{
					// Damage is shared over all remaining entries: m_damage of 90 with three
					// enemies deals 30 each. The attacker passed on is the parent object, so this
					// component needs a parent.
					enemy.GetComponent<AI>().TakeDamage( m_damage / m_inRadius.Count, transform.parent.gameObject, "splash", -1 );
					
					if ( enemy.GetComponent<AI>().m_health <= 0 )
					{
						numKilled += 1;
					}
				}
			}
		}
		
		// The thresholds add up, so seven kills unlock all three achievements.
		if ( numKilled >= 3 )
		{
			GameObject openFeint = GameObject.FindWithTag( "OpenfeintObj" );
			openFeint.GetComponent<OpenFeintDOA>().UnlockAchievement( 1143352 );
		}
		
		if ( numKilled >= 5 )
		{
			GameObject openFeint = GameObject.FindWithTag( "OpenfeintObj" );
			openFeint.GetComponent<OpenFeintDOA>().UnlockAchievement( 1143382 );
		}
		
		if ( numKilled >= 7 )
		{
			GameObject openFeint = GameObject.FindWithTag( "OpenfeintObj" );
			openFeint.GetComponent<OpenFeintDOA>().UnlockAchievement( 1143392 );
		}
	}
}
