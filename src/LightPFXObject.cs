/*
 * Registers its own object as an effect with the Lighting component on Scripts.
 */
using UnityEngine;

public class LightPFXObject : MonoBehaviour
{
	void Start()
	{
		GameObject scripts = GameObject.FindWithTag( "Scripts" );
		scripts.GetComponent<Lighting>().RegisterPFX( gameObject );
	}
}
