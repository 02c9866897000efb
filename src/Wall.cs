using UnityEngine;

/// <summary>
/// A wall that an opened door frees.
/// </summary>
public class Wall : MonoBehaviour
{
	public void Kill()
	{
		Destroy(gameObject);
	}
}
