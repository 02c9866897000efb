/*
 * Checks each collider that stays inside this object's trigger for the "Enemy" tag.
 */
using UnityEngine;

public class PlayerRadius : MonoBehaviour
{
	public GameObject m_player;

	void OnTriggerStay(Collider other)
	{
		if (other.gameObject.tag == "Enemy")
		{
		}
	}
}
