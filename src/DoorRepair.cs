/*
 * Shows a repair progress bar while an entry point is broken, and hides it once that entry point
 * is no longer broken. Show and Hide set m_enabled and switch the sprite and controls of this
 * object and all its descendants through the recursive EnableGUI. While enabled, Update resizes
 * the UIProgressBar each frame from the entry point given to SetEntryPoint.
 */
using UnityEngine;

public class DoorRepair : MonoBehaviour {
	private bool m_enabled;
	private GameObject m_player;
	private GameObject m_inGameMenu;
	private GameObject m_scripts;
	private GameObject m_entryPoint;
	/// <summary>
	/// Makes the first Update hide the bar, so it starts hidden whatever the scene set up; Start
	/// has already found the tagged objects by then.
	/// </summary>
	private bool m_init = true;

	public void SetEntryPoint( GameObject a_entryPoint ) {
		m_entryPoint = a_entryPoint;
	}

	// Use this for initialization
	void Start () {
		m_inGameMenu = GameObject.FindWithTag( "InGameMenu" );
		m_scripts = GameObject.FindWithTag("Scripts");
		m_player = GameObject.FindWithTag("Player");
	}

	void Update() {
		if( m_init ) {
			Hide();
			m_init = false;
		}
		
		if( !m_enabled ) return;

		// Manage progress bar
		if( m_entryPoint ) {
			if( m_entryPoint.GetComponent<EntryPoint>().IsBroken() ) {
				// Scales the fix time by 4 divided by the entry point's health, e.g. health 8 and
				// fix time 10 give a width of 10 × 0.5 = 5 at height 0.25.
				float l_percentage = 4.0f / m_entryPoint.GetComponent<EntryPoint>().m_health;
				gameObject.GetComponent<UIProgressBar>().SetSize( m_entryPoint.GetComponent<EntryPoint>().GetFixTime() * l_percentage, 0.25f );
			}
			else {
				Hide();
			}
		}
	}

	public void Show() {
		// Each check below hides instead of showing: an advert on screen, a paused menu, a dead
		// player, or an entry point that is not broken. A missing tagged object skips its check.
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
		if( m_entryPoint && !m_entryPoint.GetComponent<EntryPoint>().IsBroken() ) {
			Hide();
			return;
		}
		
		m_enabled = true;
		EnableGUI( gameObject, true );
	}

	public void Hide() {
		m_enabled = false;
		EnableGUI( gameObject, false );
	}

	private void EnableGUI( GameObject a_object, bool a_enable ) {
		// If object is null, then stop function
		if( !a_object ) return;
		
		// Enable/ Disable Sprite
		if( a_object.renderer ) {
			a_object.renderer.enabled = a_enable;
		}
		
		// Disable Controls
		if( a_object.GetComponent<UITextField>() ) {
			a_object.GetComponent<UITextField>().controlIsEnabled = a_enable;
		}
		if( a_object.GetComponent<UIButton>() ) {
			a_object.GetComponent<UIButton>().controlIsEnabled = a_enable;
		}
		if( a_object.GetComponent<UIRadioBtn>() ) {
			a_object.GetComponent<UIRadioBtn>().controlIsEnabled = a_enable;
		}
		if( a_object.GetComponent<UIScrollList>() ) {
			a_object.GetComponent<UIScrollList>().controlIsEnabled = a_enable;
		}
		if (a_object.GetComponent<UIProgressBar>( ))
		{
			a_object.GetComponent<UIProgressBar>().controlIsEnabled = a_enable;
		}
		if( a_object.GetComponent<ListItemUpgradeBtn>() ) {
			a_object.GetComponent<ListItemUpgradeBtn>().SetActive( a_enable );
		}

		// Check children
		bool l_searching = true;
		int l_indexID = 0;
		while( l_searching ) {
			// Stop searching when all children are checked
			if(l_indexID >= a_object.transform.childCount) {
				l_searching = false;
				break;
			}
			
			// Go through all the children that's attached to this object
			GameObject l_child = a_object.transform.GetChild(l_indexID).gameObject;
			if (!l_child)
			{
				l_searching = false;
				continue;
			}
			
			EnableGUI( l_child, a_enable );
			l_indexID++;
		}
	}
}
