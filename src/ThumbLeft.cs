using UnityEngine;

/// <summary>
/// Left touch stick (tag ThumbLeft): dragging from where the finger went down moves the player,
/// full speed at m_radius pixels. It stays beside the camera.
/// </summary>
public class ThumbLeft : MonoBehaviour
{
	public GameObject m_player;
	public float m_radius = 100.0f;

	private bool m_shown = true;
	private bool m_touching = false;
	private Vector2 m_touchStart;
	private Vector2 m_direction;
	private Vector3 m_offset;
	private GameObject m_scripts;
	private GameObject m_inGameMenu;
	private GameObject m_xperiaController;

	void Start()
	{
		m_scripts = GameObject.FindWithTag("Scripts");
		m_inGameMenu = GameObject.FindWithTag("InGameMenu");
		m_xperiaController = GameObject.FindWithTag("XperiaController");
		// Kept at the place it has from the camera in the scene
		m_offset = transform.position - GameObject.FindWithTag("MainCamera").transform.position;
	}

	void Update()
	{
		if( !m_player || !m_touching )
			return;
		if( m_inGameMenu.GetComponent<InGameMenu>().IsPaused() || m_player.GetComponent<Player>().GetIsDead() || m_scripts.GetComponent<Adverts>().IsAdvertShowing() )
			return;

		m_player.GetComponent<Player>().Move(m_direction);
	}

	public void PositionThumbStick(Vector3 a_cameraPos)
	{
		transform.position = a_cameraPos + m_offset;
	}

	/// <summary>
	/// Stays hidden while the Xperia pad is in use.
	/// </summary>
	public void Show()
	{
		if( m_xperiaController && m_xperiaController.GetComponent<XperiaControls>().IsXperiaControlsActive() )
		{
			Hide();
			return;
		}
		m_shown = true;
		renderer.enabled = true;
	}

	public void Hide()
	{
		m_shown = false;
		renderer.enabled = false;
		StopMoving();
	}

	void StopMoving()
	{
		if( m_touching && m_player )
			m_player.GetComponent<Player>().SetMovement("idle");
		m_touching = false;
		m_direction = Vector2.zero;
	}

	void FingerBegin(Touch evt)
	{
		if( !m_shown )
			return;
		m_touching = true;
		m_touchStart = evt.position;
		m_direction = Vector2.zero;
	}

	void FingerMove(Touch evt)
	{
		if( !m_touching )
			return;
		m_direction = (evt.position - m_touchStart) / m_radius;
		if( m_direction.magnitude > 1.0f )
			m_direction = m_direction.normalized;
	}

	void FingerEnd(EndTouchInfo touch)
	{
		StopMoving();
	}
}
