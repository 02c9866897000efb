/*
 * A box that sells a random weapon. Purchase charges the player, swaps in a random gun and counts
 * uses. When the count reaches the box's limit, FlyAway makes Update raise and spin the box until
 * it passes a fixed height. At that point the box asks the object tagged GunBoxController to spawn
 * a replacement, then destroys itself. Start must run before Purchase, because it finds the player
 * and ConstantObj objects and sets the use limit. In the Tutorial level the box costs cash instead
 * of Z-Bucks, and its description says so.
 */
using UnityEngine;

public class GunBox : MonoBehaviour
{
	private GameObject m_gameplay = null;
	private GameObject m_player = null;
	public GameObject m_questionMark = null; // spinning graphic

	public GameObject m_pfxFlyAway = null;
	public GameObject m_audioFlyAway = null;
	
	// it will fly away after it has been use for a quantity of times
	private bool m_flyAway = false;
	public int m_minPurchasesBeforeMove = 3;
	public int m_maxPurchasesBeforeMove = 9;
	/// <summary>
	/// The use limit is chosen in Start. m_incPurchasesBeforeMove counts uses against it, and
	/// FlyAway resets that count to zero.
	/// </summary>
	private int m_actualPurchasesBeforeMove = 0;
	private int m_incPurchasesBeforeMove = 0;
	
	/// <summary>
	/// This is only a target height: Start copies the box position and sets y to 50 world units. At
	/// 25 units per second, a box resting at y = 0 needs two seconds to leave.
	/// </summary>
	private Vector3 m_flyAwayPos = new Vector3( 0, 0, 0 );
	private float m_flyAwaySpeed = 25.0f;
	
	// Description
	public int m_cost = 0;
	public int m_costCash = 200;
	public string m_description = "Purchase Random Gun for $";
	public string m_purchaseCode = "randomBoxX2";
	
	private string m_animationName = "";

	private GameObject m_constantObj = null;

	public void FlyAway()
	{
		m_flyAway = true;
		
		// The prefab field is replaced by the spawned instance, which is parented to the box so
		// the particles rise with it.
		m_pfxFlyAway = (GameObject)Instantiate( m_pfxFlyAway, transform.position, transform.rotation );
		m_pfxFlyAway.transform.parent = transform;
		
		m_incPurchasesBeforeMove = 0;
		
		if ( m_audioFlyAway != null )
		{
			// Checking isPlaying keeps repeated calls from restarting the sound.
			if ( m_audioFlyAway.audio.isPlaying == false )
			{
				m_audioFlyAway.audio.Play();
			}
		}		
	}
	
	public string GetDescription()
	{
		if ( m_constantObj != null )
		{
			// Only the "Other" platform gets the key hint appended. With no ConstantObj, the plain
			// description is returned.
			if ( m_constantObj.GetComponent<ConstantObj>().PlatformIs() == "Other" )
			{
				string desc = m_description + " (Press \"E\")";
				return desc;
			}
		}
		
		return m_description;
	}
			
	void Start()
	{
		// This overwrites any description set on the prefab and embeds m_cost.
		m_description = "Purchase Random Weapon for " + m_cost + " Z-Buck";
		
		if ( Application.loadedLevelName == "Tutorial" )
		{
			m_description = "Purchase Random Weapon for " + m_cost 
				+ " Z-Buck normally, but in this tutorial for you to practice, a Random Weapon will cost you $" + m_costCash + " cash";
		}
		
		m_gameplay = GameObject.FindWithTag( "Scripts" );
		m_player = GameObject.FindWithTag( "Player" );
		m_constantObj = GameObject.FindWithTag( "ConstantObj" );
		
		SetAnimation( "idle" );
		
		m_flyAwayPos = transform.position;
		m_flyAwayPos.y = 50;
		
		// The default limit is one use, so unless the purchase code is unlocked, the first
		// purchase sends the box away.
		m_actualPurchasesBeforeMove = 1;
		
		if ( m_audioFlyAway != null )
		{
			// The field now refers to the child copy of the audio object, and FlyAway plays that
			// copy.
			m_audioFlyAway = (GameObject)Instantiate( m_audioFlyAway, transform.position, transform.rotation );
			m_audioFlyAway.transform.parent = transform;
		}
		
		if ( m_constantObj != null )
		{
			if ( m_constantObj.GetComponent<ConstantObj>().CheckItemZBucksIsUnlocked( m_purchaseCode ) == true )
			{
				// The int overload of Random.Range excludes its upper bound, hence the + 1. With 3
				// and 9, the limit is 3 to 9 inclusive.
				m_actualPurchasesBeforeMove =
					Random.Range( m_minPurchasesBeforeMove, m_maxPurchasesBeforeMove + 1 );
			}			
		}
	}
	
	public void SetAnimation( string a_name )
	{
		m_animationName = a_name;
		// This requires an Animation component that holds a clip with this name.
		transform.animation.CrossFade( a_name );
	}

	void Update()
	{
		if ( m_questionMark != null )
		{
			float speed = 75.0f * Time.deltaTime;
			m_questionMark.transform.Rotate( Vector3.up, speed );	
		}
		
		if ( m_flyAway == true )
		{
			Vector3 pos = transform.position;
			pos.y += m_flyAwaySpeed * Time.deltaTime;
			// The check compares against the absolute height, not the distance travelled.
			if ( pos.y > m_flyAwayPos.y )
			{
				GameObject gunBoxController = 
					GameObject.FindWithTag( "GunBoxController" );
				// The controller picks a new position and turns off the lights of the current one.
				gunBoxController.GetComponent<GunBoxController>().SpawnGunBox();
				
				// kill self
				Destroy( gameObject );
				Destroy( this );
			}
			transform.position = pos;
			
			float speed = 175.0f * Time.deltaTime;
			transform.Rotate( Vector3.up, speed );	
		}
	}

	public bool Purchase()
	{		
		// A box that is already leaving refuses purchases, so it can't be used past its limit.
		if ( m_flyAway == true )
		{
			return false;
		}
		
		GameObject constantObj = GameObject.FindWithTag( "ConstantObj" );
		if ( constantObj != null )
		{
			if ( Application.loadedLevelName == "Tutorial" )
			{
				// The tutorial path charges the Player's cash. It is reached only when ConstantObj
				// exists, and Z-Bucks are not checked on it.
				if ( m_player.GetComponent<Player>().GetCash() >= m_costCash )
				{
					m_player.GetComponent<Player>().IncreaseRandomBoxUseCount();
					
					int newWepIndex = 1;
					newWepIndex = Random.Range( 0, m_player.GetComponent<Player>().m_guns.Length );
					
					// The loop rerolls until the index differs from both carried guns, giving up
					// after 16 rerolls. For example, with two guns that are both carried, it
					// always uses up its tries and returns a gun the player already holds.
					int limitTries = 0;
					bool loopCleanExit = false;
					while ( loopCleanExit == false )
					{
						if ( ( m_player.GetComponent<Player>().GetCurrentGunIndex() != newWepIndex
								&& m_player.GetComponent<Player>().GetSecondaryGunIndex() != newWepIndex )
						 	|| limitTries > 15 )
						{
							loopCleanExit = true;
						}
						else
						{
							newWepIndex = Random.Range( 0, m_player.GetComponent<Player>().m_guns.Length );
						}
						++limitTries;
					}
					
					m_player.GetComponent<Player>().SwitchWeapons( newWepIndex );	
					
					++m_incPurchasesBeforeMove;
					
					if ( m_incPurchasesBeforeMove >= m_actualPurchasesBeforeMove )
					{
						FlyAway();
					}
					
					// Cash is taken after FlyAway may have started, and the call still returns
					// true.
					m_player.GetComponent<Player>().SpendCash( m_costCash );
					
					return true;
				}
			}
			else if ( constantObj.GetComponent<ConstantObj>().GetZBucks() >= m_cost )
			{
				// On the Z-Buck path, the stored balance must cover m_cost.
				m_player.GetComponent<Player>().IncreaseRandomBoxUseCount();
				
				int newWepIndex = 1;
				newWepIndex = Random.Range( 0, m_player.GetComponent<Player>().m_guns.Length );
				
				int limitTries = 0;
				bool loopCleanExit = false;
				while ( loopCleanExit == false )
				{
					if ( ( m_player.GetComponent<Player>().GetCurrentGunIndex() != newWepIndex
							&& m_player.GetComponent<Player>().GetSecondaryGunIndex() != newWepIndex )
					 	|| limitTries > 15 )
					{
						loopCleanExit = true;
					}
					else
					{
						newWepIndex = Random.Range( 0, m_player.GetComponent<Player>().m_guns.Length );
					}
					++limitTries;
				}
				
				m_player.GetComponent<Player>().SwitchWeapons( newWepIndex );	
				
				constantObj.GetComponent<ConstantObj>().SpendZBucks( m_cost );
				// This refreshes the on-screen total tagged Z-BucksTotal when that object is
				// present.
				GameObject zBucks = GameObject.FindWithTag( "Z-BucksTotal" );
				if ( zBucks != null )
				{
					zBucks.GetComponent<SpriteText>().Text = 
						constantObj.GetComponent<ConstantObj>().GetZBucks().ToString();
				}
				
				++m_incPurchasesBeforeMove;
				
				if ( m_incPurchasesBeforeMove >= m_actualPurchasesBeforeMove )
				{
					FlyAway();
				}
				
				return true;				
			}
		}
	
		return false;
	}
}
