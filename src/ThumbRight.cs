using UnityEngine;

/// <summary>
/// Right touch stick (tag ThumbRight): dragging from where the finger went down turns the player
/// that way, and while the finger is down the current weapon fires at its fire delay.
/// </summary>
public class ThumbRight : MonoBehaviour
{
	public GameObject m_player;

	private float m_fireDelay = 0.2f;
	private float m_fireTimer = 0.0f;
	private bool m_shown = true;
	private bool m_firing = false;
	private Vector2 m_touchStart;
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
		m_fireTimer += Time.deltaTime;

		if( !m_player || !m_firing )
			return;
		if( m_inGameMenu.GetComponent<InGameMenu>().IsPaused() || m_player.GetComponent<Player>().GetIsDead() || m_scripts.GetComponent<Adverts>().IsAdvertShowing() )
			return;

		if( m_fireTimer >= m_fireDelay )
		{
			m_fireTimer = 0.0f;
			m_player.GetComponent<Player>().Fire(true);
		}
	}

	/// <summary>
	/// The current weapon's delay between shots, from its RepositionGun.
	/// </summary>
	public void SetFireDelay(float a_fireDelay)
	{
		m_fireDelay = a_fireDelay;
	}

	public void PositionThumbStick(Vector3 a_cameraPos)
	{
		transform.position = a_cameraPos + m_offset;
	}

	/// <summary>
	/// Stays hidden while the Xperia pad is in use, unless a_force.
	/// </summary>
	public void Show(bool a_force)
	{
		if( !a_force && m_xperiaController && m_xperiaController.GetComponent<XperiaControls>().IsXperiaControlsActive() )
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
		StopFiring();
	}

	void StopFiring()
	{
		if( m_firing && m_scripts )
			m_scripts.GetComponent<Gameplay>().SetStoppedFiring(true);
		m_firing = false;
	}

	void FingerBegin(Touch evt)
	{
		if( !m_shown )
			return;
		m_firing = true;
		m_touchStart = evt.position;
		m_scripts.GetComponent<Gameplay>().SetStoppedFiring(false);
	}

	void FingerMove(Touch evt)
	{
		if( !m_firing || !m_player )
			return;
		Vector2 l_aim = evt.position - m_touchStart;
		if( l_aim != Vector2.zero )
			m_player.transform.forward = new Vector3(l_aim.x, 0.0f, l_aim.y).normalized;
	}

	void FingerEnd(EndTouchInfo touch)
	{
		StopFiring();
	}
}
