/*
 * Turns keyboard and mouse input into movement, aiming, firing and menu actions for the locally
 * owned player on each frame. Update returns early for instances this client does not own and on
 * mobile settings. It also returns early while an advert shows, while the game is paused or the
 * player is dead, and at game over, and in those cases it first tells Gameplay that firing has
 * stopped. Otherwise it moves the player along world axes, turns it toward the mouse, picks a
 * movement state from how the movement compares with the facing, and handles firing, reloading,
 * weapon switching and pausing.
 */
using UnityEngine;

public class PCControls : MonoBehaviour
{
	public bool m_showCursor; // change in game
	public Texture cursorImage;
	private GameObject m_scriptsObject;
	private GameObject m_inGameMenu;
	private GameObject m_player;
	private Vector3 m_lastPosToStayStill = new Vector3 (0, 0, 0);
	// Use this for initialization
	
	public bool m_cheatScreenshotPause;
	public bool m_cheatAllWeapons;
	void Start() {
		// Only the owning instance hides the system cursor and looks up the tagged objects; Update
		// returns early on the others, so their fields stay unset.
		if (!networkView.isMine) return;
		Screen.showCursor = false;
		m_lastPosToStayStill = transform.position;
		
		m_scriptsObject = GameObject.FindWithTag ("Scripts");
		m_inGameMenu = GameObject.FindWithTag ("InGameMenu");
		m_player = GameObject.FindWithTag ("Player");
		
	}
	
	void Update () {
		if (!networkView.isMine) return;
		// On mobile settings nothing below runs, not even the cheat keys.
		if (m_scriptsObject.GetComponent<GameSettings>().IsForMobile()) return;
		if (m_cheatScreenshotPause) {
			if (Input.GetKeyDown("p")) {
				if (m_inGameMenu) {
					m_inGameMenu.GetComponent<InGameMenu>().PauseGameNoMenu();
				}
			}
		}
		
		//If an advert is showing
		if (m_scriptsObject) {
			if(m_scriptsObject.GetComponent<Adverts>().IsAdvertShowing()) {
				if (m_scriptsObject) {
					m_scriptsObject.GetComponent<Gameplay>().SetStoppedFiring(true);
				}
				return;	
			}
		}
		//If the game is paused
		if (m_inGameMenu && m_player) {
			if (m_inGameMenu.GetComponent<InGameMenu>().IsPaused() || m_player.GetComponent<Player>().GetIsDead()) {
				if (m_scriptsObject) {
					m_scriptsObject.GetComponent<Gameplay>().SetStoppedFiring(true);
				}
				return;
			}
		}
		if (m_scriptsObject.GetComponent<Gameplay>().GetGameOver()) {
			if (m_scriptsObject) {
				m_scriptsObject.GetComponent<Gameplay>().SetStoppedFiring(true);
			}
			return;
		}
		// Movement is scaled by 1 normally, and by Gameplay's m_deadSpeedMultiplier when
		// Gameplay's player reports itself dead.
		float deadMovement = 1;
		if (m_scriptsObject.GetComponent<Gameplay>().GetPlayer().GetComponent<Player>().GetIsDead()) {
			deadMovement = m_scriptsObject.GetComponent<Gameplay>().m_deadSpeedMultiplier;
		}
		//Move player
		GameObject player = m_scriptsObject.GetComponent<Gameplay>().GetPlayer();
		// Uses 80 percent of top speed: with m_speedMax 10, full axis input and a 0.02 second
		// frame, h is 10 × 0.8 × 1 × 1 × 0.02 = 0.16 units.
		float playerSpeed = player.GetComponent<Player>().m_speedMax * .8f;
		float h = Input.GetAxis("Horizontal") * playerSpeed * deadMovement * Time.deltaTime;
       	float v = Input.GetAxis("Vertical") * playerSpeed * deadMovement * Time.deltaTime;
        // Facing world +Z before Translate makes local X and Z match world X and Z, so movement
        // keeps to the screen whatever the player was aiming at; the aim is set again just after.
        transform.forward = new Vector3(0, 0, 1); // reset face direction to forward, for directional movement
        transform.Translate(h, 0 , v);
		
		//Rotate player to mouse
		Ray rayObj = Camera.main.ScreenPointToRay(Input.mousePosition + new Vector3(0, -210, 0));
		rayObj.direction = new Vector3 (rayObj.direction.x, 0, rayObj.direction.z);
		transform.forward = rayObj.direction.normalized;
		
		Vector3 movement_vec = new Vector3(h,0,v).normalized;
        // For movement along +X while facing -X, right_dot is 0 and fwd_dot is -1, so the state is
        // backwards.
        float right_dot = Vector3.Dot(transform.right, movement_vec);
        float fwd_dot = Vector3.Dot(transform.forward, movement_vec);
		
		if (right_dot < -0.6f)
        {
            GetComponent<Player>().SetMovement("left");
        }
        else if (right_dot > 0.6f)
        {
            GetComponent<Player>().SetMovement("right");
        }
        else if (fwd_dot >= 0)
        {
            GetComponent<Player>().SetMovement("forward");
        }
        else
        {
            GetComponent<Player>().SetMovement("backwards");
        }
		
		// With no input the normalized vector is zero, both dots are 0 and forward was picked, so
		// idle replaces it.
		if (h == 0 && v == 0) {
			GetComponent<Player>().SetMovement("idle");	
		}

		// Fires on every frame the left button is held and reports firing to Gameplay; any frame
		// without it reports firing stopped.
		if (Input.GetMouseButton(0)) {
			player.GetComponent<Player>().Fire(true);
			if (m_scriptsObject) {
				m_scriptsObject.GetComponent<Gameplay>().SetStoppedFiring(false);
			}
		}
		else {
			if (m_scriptsObject) {
				m_scriptsObject.GetComponent<Gameplay>().SetStoppedFiring(true);
			}
		}
		
		//With right-click, manual reload
		if (Input.GetMouseButtonDown(1)) {
			player.GetComponent<Player>().ReloadManual();
		}
		
		//With q, change weapons
		if (Input.GetKeyDown("q")) {
			if (m_player) {
				m_player.GetComponent<Player>().SwitchWeaponFocus(true, false);
			}
		}
		
		//Escape to in game menu
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (m_inGameMenu) {
				m_inGameMenu.GetComponent<InGameMenu>().PauseGame();
			}
		}
		// Extra keys: n takes 4.5 health, g toggles god mode, and 1–9, 0, -, =, ] and [ pick
		// weapon slots 0 to 13; the else-if chain applies at most one slot per frame, the first
		// pressed key in that order.
		if (m_cheatAllWeapons) {
			if (Input.GetKeyDown("n")) {
				if (m_player) {
					float health = m_player.GetComponent<Player>().GetHealth() - 4.5f;
					m_player.GetComponent<Player>().SetHealth(health);
				}
			}
			
			if (Input.GetKeyDown("g")) {
				if (m_player) {
					m_player.GetComponent<Player>().m_godMode = !m_player.GetComponent<Player>().m_godMode;
				}
			}
			if (Input.GetKeyDown("1")) {
				if (m_player) {
					m_player.GetComponent<Player>().SwitchWeapons(0);
				}
			}
			else if (Input.GetKeyDown("2")) {
				if (m_player) {
					m_player.GetComponent<Player>().SwitchWeapons(1);
				}
			}
			else if (Input.GetKeyDown("3")) {
				if (m_player) {
					m_player.GetComponent<Player>().SwitchWeapons(2);
				}
			}
			else if (Input.GetKeyDown("4")) {
				if (m_player) {
					m_player.GetComponent<Player>().SwitchWeapons(3);
				}
			}
			else if (Input.GetKeyDown("5")) {
				if (m_player) {
					m_player.GetComponent<Player>().SwitchWeapons(4);
				}
			}
			else if (Input.GetKeyDown("6")) {
				if (m_player) {
					m_player.GetComponent<Player>().SwitchWeapons(5);
				}
			}
			else if (Input.GetKeyDown("7")) {
				if (m_player) {
					m_player.GetComponent<Player>().SwitchWeapons(6);
				}
			}
			else if (Input.GetKeyDown("8")) {
				if (m_player) {
					m_player.GetComponent<Player>().SwitchWeapons(7);
				}
			}
			else if (Input.GetKeyDown("9")) {
				if (m_player) {
					m_player.GetComponent<Player>().SwitchWeapons(8);
				}
			}
			else if (Input.GetKeyDown("0")) {
				if (m_player) {
					m_player.GetComponent<Player>().SwitchWeapons(9);
				}
			}
			else if (Input.GetKeyDown("-")) {
				if (m_player) {
					m_player.GetComponent<Player>().SwitchWeapons(10);
				}
			}
			else if (Input.GetKeyDown("=")) {
				if (m_player) {
					m_player.GetComponent<Player>().SwitchWeapons(11);
				}
			}
			else if (Input.GetKeyDown("]")) {
				if (m_player) {
					m_player.GetComponent<Player>().SwitchWeapons(12);
				}
			}
			else if (Input.GetKeyDown("[")) {
				if (m_player) {
					m_player.GetComponent<Player>().SwitchWeapons(13);
				}
			}
		}
	}

    /// <summary>
    /// Runs on every instance, without the ownership check; the flip turns Unity's bottom-up mouse
    /// y into GUI y, so on a 768 pixel screen a mouse y of 100 draws at 668.
    /// </summary>
    void OnGUI ()
    {
        if(!cursorImage) return;
		if (!m_showCursor) return;
        //Get the position of the mouse from Unity
        Vector3 mousePosition = Input.mousePosition;

        //Make a rect we can render our cursor texture to
        Rect cursorPosition = new Rect(
            mousePosition.x,
            //Because GUI space is measured from the top-left, not bottom-left
            Screen.height - mousePosition.y,
            cursorImage.width,
            cursorImage.height
        );

        //Render our texture to a rectangle that is aligned to the mouse's position
        GUI.Label(cursorPosition, cursorImage);
    }
	
	
}
