using UnityEngine;

/// <summary>
/// Every physics step snaps y to 1 and keeps x and z.
/// </summary>
public class Prop : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}

    // Used for physics
    void FixedUpdate()
    {
        // Whatever the current Y height is, place it to where it is suppose to be
        transform.position = new Vector3(transform.position.x, 1, transform.position.z);
    }
}
