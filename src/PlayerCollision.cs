using UnityEngine;

public class PlayerCollision : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Hides the mesh only. The collider keeps working.
		renderer.enabled = false;
	}
}
