/*
 * Drop button placed just above the right thumbstick that calls the player's Fire(true) when
 * released or tapped. Start registers the input delegate and starts hidden; Show reveals the
 * sprite and button unless an advert is showing, the game is paused, the player is dead or Xperia
 * controls are active.
 */
using UnityEngine;

public class DropBtn : MonoBehaviour {
	private GameObject m_player;
	private GameObject m_thumbStick;
	private GameObject m_xperiaController;
	private GameObject m_inGameMenu;
	private GameObject m_scripts;

	// Use this for initialization
	void Start () {
		m_inGameMenu = GameObject.FindWithTag("InGameMenu");
		m_player = GameObject.FindWithTag("Player");
		m_scripts = GameObject.FindWithTag("Scripts");
		m_thumbStick = GameObject.FindWithTag("ThumbRight");
		GetComponent<UIButton>().AddInputDelegate( BtnInput );
		m_xperiaController = GameObject.FindWithTag("XperiaController");
		Hide();
		
		// Needs an object tagged ThumbRight, and sits 0.3 units above it.
		transform.position = m_thumbStick.transform.position + new Vector3(0,0.3f,0);
	}

    void BtnInput( ref POINTER_INFO ptr ) {
        // Fires on release, including release after the pointer slid off, or on a tap, but not on
        // press.
        if( ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF || ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ) {
			if( m_player ) {
				m_player.GetComponent<Player>().Fire( true );
			}
        }
    }

	public void Show() {
		if( m_scripts && m_scripts.GetComponent<Adverts>().IsAdvertShowing() ) {
			Hide();
			return;
		}
		if( m_inGameMenu && m_inGameMenu.GetComponent<InGameMenu>().IsPaused() ) {
			Hide();
			return;
		}
		if( m_player && m_player.GetComponent<Player>().GetIsDead() ) {
			Hide();
			return;
		}
		if( m_xperiaController ) {
			if( !m_xperiaController.GetComponent<XperiaControls>().IsXperiaControlsActive() ) {
				gameObject.renderer.enabled = true;
				GetComponent<UIButton>().controlIsEnabled = true;
			}
			else {
				Hide();
			}
		}
		else {
			gameObject.renderer.enabled = true;
			GetComponent<UIButton>().controlIsEnabled = true;
		}
	}

	public void Hide() {
		gameObject.renderer.enabled = false;
		GetComponent<UIButton>().controlIsEnabled = false;
	}
}
