/*
 * Starts the Lighting flicker on the object tagged Scripts when the player enters this trigger,
 * and ends it when the player leaves.
 */
using UnityEngine;

public class LightFlickerObject : MonoBehaviour
{
	void OnTriggerEnter( Collider other )
	{
		if ( other.gameObject.tag == "Player" )
		{
			GameObject scripts = GameObject.FindWithTag( "Scripts" );
			scripts.GetComponent<Lighting>().SetLightsFlicker( true );
		}
	}
	
	void OnTriggerExit( Collider other )
	{
		if ( other.gameObject.tag == "Player" )
		{ 	
			GameObject scripts = GameObject.FindWithTag( "Scripts" );
			scripts.GetComponent<Lighting>().EndFlicker();
		}
	}
}
