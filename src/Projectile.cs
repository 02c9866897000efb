using UnityEngine;

/// <summary>
/// A shot in flight. It only shows the shot: the damage reaches the target as a queued hit. It
/// flies along its direction and is gone once past its hit position.
/// </summary>
public class Projectile : MonoBehaviour
{
	public string m_hitStatus = "normal";
	public int m_gunID = -1; // -1 for shots not from the player's guns
	private Vector3 m_hitPos;
	private Vector3 m_direction;

	public void SetHitPos(Vector3 a_hitPos)
	{
		m_hitPos = a_hitPos;
	}

	/// <summary>
	/// Takes the speed times 100, as Turret gives it: 3750 flies 37.5 units a second.
	/// </summary>
	public void SetDirection(Vector3 a_direction)
	{
		m_direction = a_direction;
	}

	public int GetGunID()
	{
		return m_gunID;
	}

	void Update()
	{
		transform.position += m_direction * (0.01f * Time.deltaTime);

		// Past the hit position once it lies behind the direction of flight.
		if( Vector3.Dot(m_hitPos - transform.position, m_direction) <= 0.0f )
		{
			Destroy(gameObject);
		}
	}
}
