/*
 * Holds a per-object Z offset, -0.1 unless set in the Inspector.
 */
using UnityEngine;

public class MenuPosition : MonoBehaviour
{
	
	// ---------
	// variables ...

	public float m_posZOffset		= -0.1f;
	
}
