/*
 * Drives the player from the Xperia Play pad: it registers itself as the pad's event handler, and
 * the stick and button events only store a move direction and a firing flag. Update then applies
 * them each frame, moving the player and firing at the fire delay, unless play is paused, the
 * player is dead or an advert is showing. PhoneSlid switches all of this on or off and swaps the
 * touch sticks out or back in, so the two control schemes do not run at once.
 */
using UnityEngine;

/// <summary>
/// The Xperia Play gamepad in the level (tag XperiaController). Once the pad is slid open the touch
/// sticks and buy button hide: the left stick moves, the right stick aims and fires at the fire
/// delay, square buys what the prompt offers and start pauses.
/// </summary>
public class XperiaControls : MonoBehaviour, XperiaEventHandler
{
	/// <summary>
	/// Set only by PhoneSlid; Update and every handled pad event do nothing while it is false.
	/// </summary>
	private bool m_active = false;
	private float m_fireDelay = 0.2f;
	private float m_fireTimer = 0.0f;
	private bool m_firing = false;
	private Vector2 m_moveDirection = Vector2.zero;
	private GameObject m_player;
	private GameObject m_scripts;
	private GameObject m_inGameMenu;

	public bool IsXperiaControlsActive()
	{
		return m_active;
	}

	public void SetFireDelay(float a_fireDelay)
	{
		m_fireDelay = a_fireDelay;
	}

	/// <summary>
	/// Gameplay is told about the stop only if shots were in progress, so a repeated release sends
	/// nothing more.
	/// </summary>
	public void FinishFiring()
	{
		if( m_firing && m_scripts )
			m_scripts.GetComponent<Gameplay>().SetStoppedFiring(true);
		m_firing = false;
	}

	/// <summary>
	/// The idle animation is set only if he was moving, so an idle stick does not restart it.
	/// </summary>
	public void FinishMoving()
	{
		if( m_moveDirection != Vector2.zero && m_player )
			m_player.GetComponent<Player>().SetMovement("idle");
		m_moveDirection = Vector2.zero;
	}

	void Awake()
	{
		// Registered in Awake, so pad events can arrive before Start has looked up the player,
		// which is why the stick handlers check m_player.
		XperiaInput.AddHandler(this);
	}

	void Start()
	{
		m_player = GameObject.FindWithTag("Player");
		m_scripts = GameObject.FindWithTag("Scripts");
		m_inGameMenu = GameObject.FindWithTag("InGameMenu");
	}

	void Update()
	{
		// The timer runs even while the pad is closed or play is paused. After a pause of a second
		// with a 0.2 delay, the first shot therefore comes on the first firing frame.
		m_fireTimer += Time.deltaTime;

		if( !m_active || !m_player )
			return;
		if( m_inGameMenu.GetComponent<InGameMenu>().IsPaused() || m_player.GetComponent<Player>().GetIsDead() || m_scripts.GetComponent<Adverts>().IsAdvertShowing() )
			return;

		if( m_moveDirection != Vector2.zero )
			m_player.GetComponent<Player>().Move(m_moveDirection);

		if( m_firing && m_fireTimer >= m_fireDelay )
		{
			// Reset to zero rather than reduced by the delay. At 0.25 against 0.2, the extra 0.05
			// is dropped.
			m_fireTimer = 0.0f;
			m_player.GetComponent<Player>().Fire(true);
		}
	}

	public void PhoneSlid(bool a_open)
	{
		m_active = a_open;

		GameObject l_thumbRight = GameObject.FindWithTag("ThumbRight");
		GameObject l_thumbLeft = GameObject.FindWithTag("ThumbLeft");
		if( m_active )
		{
			if( l_thumbRight )
				l_thumbRight.GetComponent<ThumbRight>().Hide();
			if( l_thumbLeft )
				l_thumbLeft.GetComponent<ThumbLeft>().Hide();
		}
		else
		{
			// Firing and moving are released before the touch sticks return, so neither stays
			// stuck on.
			FinishFiring();
			FinishMoving();
			if( l_thumbRight )
				l_thumbRight.GetComponent<ThumbRight>().Show(false);
			if( l_thumbLeft )
				l_thumbLeft.GetComponent<ThumbLeft>().Show();
			GameObject l_playPad = GameObject.FindWithTag("XperiaPlayPad");
			if( l_playPad )
				l_playPad.GetComponent<XperiaPlayPad>().HideInstructions();
		}

		// What he stands at is offered again: by the square button and its prompt, or by the buy button
		if( m_player && m_scripts )
			m_scripts.GetComponent<BuyBtn>().SetObject(m_player.GetComponent<Player>().GetTouchedObject());
	}

	public void LeftThumbstick(Vector2 a_direction, TouchPhase touchPhase)
	{
		if( !m_active )
			return;
		// Any other phase stores the direction, and Update passes it to Move every frame until
		// release.
		if( touchPhase == TouchPhase.Ended || touchPhase == TouchPhase.Canceled )
			FinishMoving();
		else
			m_moveDirection = a_direction;
	}

	public void RightThumbstick(Vector2 a_direction, TouchPhase touchPhase)
	{
		if( !m_active || !m_player )
			return;
		if( touchPhase == TouchPhase.Ended || touchPhase == TouchPhase.Canceled )
		{
			FinishFiring();
			return;
		}
		// A centred stick keeps his facing but still fires.
		if( a_direction != Vector2.zero )
			m_player.transform.forward = new Vector3(a_direction.x, 0.0f, a_direction.y).normalized;
		m_firing = true;
		m_scripts.GetComponent<Gameplay>().SetStoppedFiring(false);
	}

	public void SquareButton(XperiaInput.EventType a_event)
	{
		if( m_active && a_event == XperiaInput.EventType.Pressed )
			m_scripts.GetComponent<BuyBtn>().UseBtn();
	}

	public void StartButton(XperiaInput.EventType a_event)
	{
		// Start only pauses; it never resumes play.
		if( m_active && a_event == XperiaInput.EventType.Pressed && !m_inGameMenu.GetComponent<InGameMenu>().IsPaused() )
			m_inGameMenu.GetComponent<InGameMenu>().PauseGame();
	}

	// Not used in the level
	public void AndroidMenuButton(XperiaInput.EventType a_event) {}
	public void AndroidBackButton(XperiaInput.EventType a_event) {}
	public void SelectButton(XperiaInput.EventType a_event) {}
	public void CrossButton(XperiaInput.EventType a_event) {}
	public void TriangleButton(XperiaInput.EventType a_event) {}
	public void CircleButton(XperiaInput.EventType a_event) {}
	public void LeftShoulderButton(XperiaInput.EventType a_event) {}
	public void RightShoulderButton(XperiaInput.EventType a_event) {}
	public void LeftArrowButton(XperiaInput.EventType a_event) {}
	public void RightArrowButton(XperiaInput.EventType a_event) {}
	public void UpArrowButton(XperiaInput.EventType a_event) {}
	public void DownArrowButton(XperiaInput.EventType a_event) {}
	public void DPad(Vector2 a_direction) {}
}
