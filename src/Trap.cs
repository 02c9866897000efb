/*
 * Runs a purchasable area trap that deals damage for m_activeTimeMax seconds after ActiviateTrap,
 * then turns itself off through DeactivateTrap in Update. Awake finds the trap's parts among its
 * children by name: the switches, the two masher halves, the flame gouts, and an electric or
 * turret object. The trigger callbacks keep m_objectsInRadius, a list of enemies and the player
 * inside the trap volume. Update prunes that list and deals damage on a delay timer. FixedUpdate
 * shifts the trap each physics step and, for turrets, picks a target from the list; the masher
 * swings in and out after each damage tick.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Trap kinds. GetIndexID returns the numeric value, so the order here sets each kind's index,
/// starting with MASHER at 0.
/// </summary>
public enum TRAP_TYPE
{
	MASHER,
	FLAME_A,
	ELECTRICITY_A,
	TURRET_A,

	/// <summary>
	/// Not a trap kind; its value equals the number of entries above it, 4.
	/// </summary>
	MAX_SIZE,
};

public class Trap : MonoBehaviour 
{
	//constants
	public float m_activeTimeMax = 20.0f;
	/// <summary>
	/// Damage per tick to each AI, split evenly by the list count; e.g. 16 with two objects inside
	/// gives 8 each.
	/// </summary>
	public float m_damageAmount = 16.0f;
	/// <summary>
	/// Flat damage per tick to the player, not split; a value of zero or less skips player damage.
	/// </summary>
	public float m_damageAmountPlayer = 10.0f;
	/// <summary>
	/// Seconds between damage ticks; Start begins the timer at half this, ActiviateTrap at zero.
	/// </summary>
	public float m_damageDelayMax = 1.0f;
	/// <summary>
	/// Added and then removed on alternating physics steps, so the net movement over two steps is
	/// zero.
	/// </summary>
	private Vector3 m_moveVector = new Vector3(0.0001f, 0.0f, 0.0001f);
	/// <summary>
	/// Enemies and the player inside the trigger, without duplicates; filled by OnTriggerEnter,
	/// emptied by OnTriggerExit, by pruning in Update and on each activation or deactivation.
	/// </summary>
	private ArrayList m_objectsInRadius = new ArrayList();
	/// <summary>
	/// Which way FixedUpdate shifts the trap on its next step.
	/// </summary>
	private bool m_moveTo = true;
	//held
	private GameObject m_constantObj = null;
	private GameObject m_player = null;
	private GameObject m_inGameMenu = null;
	private GameObject m_scripts = null;

	public TRAP_TYPE m_type = TRAP_TYPE.MASHER;
	public bool m_trapActive = false;
	/// <summary>
	/// Seconds since activation; once it passes m_activeTimeMax the trap turns off.
	/// </summary>
	private float m_activeTime = 0.0f;
	private float m_damageDelayTime = 0.0f;
	private int m_numberOfKills = 0;
	//children objects',
	//traps can have two switches
	//traps can have an object that stays active (eg turret)
	private GameObject m_trapSwitchA = null;
	private GameObject m_trapSwitchB = null;
	//audio
	public GameObject m_audioActive = null;
	public GameObject m_audioDeactivate = null;
	public GameObject m_audioPlayerHit = null;
	/// <summary>
	/// Read once in Awake; only the masher's activation sound checks it.
	/// </summary>
	private bool m_deviceSoundEnabled = false;
	//successful power
	private bool m_powerEnabled = false;
	//light flash
	public GameObject m_lightFlash = null;
	//  for electrical holders (it uses 4)
	public GameObject m_pfxHolder1 = null;
	public GameObject m_pfxHolder2 = null;
	public GameObject m_pfxHolder3 = null;
	public GameObject m_pfxHolder4 = null;
	/// <summary>
	/// Instances made from the holder prefabs in ActiviateTrap, kept so that no second instance is
	/// made while one still exists.
	/// </summary>
	private GameObject m_pfxHolder1Store = null;
	private GameObject m_pfxHolder2Store = null;
	private GameObject m_pfxHolder3Store = null;
	private GameObject m_pfxHolder4Store = null;
	/// <summary>
	/// Position markers found among the children by name; they place the holder instances.
	/// </summary>
	private GameObject m_pfxHolder1Pos = null;
	private GameObject m_pfxHolder2Pos = null;
	private GameObject m_pfxHolder3Pos = null;
	private GameObject m_pfxHolder4Pos = null;
	//  masher
	private GameObject m_masherAObj = null;
	private GameObject m_masherBObj = null;
	/// <summary>
	/// Local rest poses captured in Start; the outward stroke eases back to these.
	/// </summary>
	private Vector3 m_masherAStartPos = new Vector3(0.0f, 0.0f, 0.0f);
	private Vector3 m_masherBStartPos = new Vector3(0.0f, 0.0f, 0.0f);
	/// <summary>
	/// Each frame a half moves by its remaining gap times this times deltaTime, so at 60 fps it
	/// closes about 1/6 of the gap.
	/// </summary>
	private float m_masherSpeed = 10.0f;
	/// <summary>
	/// Direction of the current mash stroke.
	/// </summary>
	private bool m_masherInwards = true;
	/// <summary>
	/// Set on each damage tick; cleared once both halves are back at rest.
	/// </summary>
	private bool m_mash = false;
	//  flamegout
	private ArrayList m_flameGouts = new ArrayList();
	public GameObject m_pfxObj = null;
	/// <summary>
	/// Particle instances made at activation; at deactivation their timers are enabled and the list
	/// is cleared.
	/// </summary>
	private ArrayList m_pfxStore = new ArrayList();
	//  electricity
	private GameObject m_trapObj = null;			//holds ElectricTrap or Turret
	/// <summary>
	/// The electric trap replays its active sound and a light flash each time this passes
	/// m_playSoundTimerMax.
	/// </summary>
	private float m_playSoundTimer = 0.0f;
	private float m_playSoundTimerMax = 0.75f;
	//turret
	private GameObject m_target;

	/// <summary>
	/// Called by TrapSwitch when its power changes.
	/// </summary>
	public void PowerEnabled()
	{
		m_powerEnabled = true;
	}

	public void PowerDisabled()
	{
		m_powerEnabled = false;
	}

	public int GetIndexID()
	{
		return ((int)m_type);
	}

	/// <summary>
	/// Children and the device sound setting must be found here, before ActiviateTrap, because it
	/// needs the switches, gouts, trap object and sound setting.
	/// </summary>
	void Awake() 
	{
		//retrieve children objects
		GetChildrenObjects(gameObject);
		m_deviceSoundEnabled = GameObject.FindWithTag("ConstantObj").GetComponent<ConstantObj>().DeviceSoundEnabled();
		//update
		if(m_trapActive)
			ActiviateTrap();
	}

	void Start() 
	{
		//find objects once
		m_constantObj = GameObject.FindWithTag("ConstantObj");
		m_player = GameObject.FindWithTag("Player");
		m_inGameMenu = GameObject.FindWithTag("InGameMenu");
		m_scripts = GameObject.FindWithTag("Scripts");
		//masher start positions
		if(m_masherAObj && m_masherBObj)
		{
			// Rest poses for the outward stroke; both halves must exist, as the masher code in
			// Update also requires.
			m_masherAStartPos = m_masherAObj.transform.localPosition;
			m_masherBStartPos = m_masherBObj.transform.localPosition;
		}
		// Overrides the zero set by an Awake-time ActiviateTrap, so a trap active from the start
		// deals its first damage after half the delay.
		m_damageDelayTime = m_damageDelayMax * 0.5f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		//check player
		if((m_player.GetComponent<Player>().GetIsDead() == true)||(m_inGameMenu.GetComponent<InGameMenu>().IsPaused())||(m_scripts.GetComponent<Adverts>().IsAdvertShowing()))
			return;
		//remove target
		for(int i=0; i<m_objectsInRadius.Count; i++)
		{
			GameObject go = m_objectsInRadius[i] as GameObject;
			if(!go)
			{
				m_objectsInRadius.RemoveAt(i);
				// Setting i to -1 makes the loop's i++ restart at 0, so no entry is skipped after
				// RemoveAt shifts the list.
				i = -1;
				continue;
			}
			if(go.GetComponent<AI>())
			{
				if(go.GetComponent<AI>().IsDead())
				{
					m_objectsInRadius.RemoveAt(i);
					i = -1;
				}
			}
			else if(go.GetComponent<Player>())
			{
				if(go.GetComponent<Player>().GetIsDead())
				{
					m_objectsInRadius.RemoveAt(i);
					i = -1;
				}
			}
		}
		// This timer advances even while the trap is inactive; ActiviateTrap resets it.
		m_damageDelayTime += (1.0f * Time.deltaTime);
		// A tick needs the trap active, someone inside and the delay passed; the timer then
		// resets, even on a turret tick that has no target.
		if((m_trapActive == true)&&(m_objectsInRadius.Count > 0)&&(m_damageDelayTime > m_damageDelayMax))
		{
			//turret char target overrides shockwave trap function
			if((m_type == TRAP_TYPE.TURRET_A)&&(m_target))
			{
				// The turret fires once per tick at the target chosen in FixedUpdate, with the
				// full, unsplit damage.
				if((m_trapObj)&&(m_target))
				{
					string fireType = "normal";
					if(m_trapObj.GetComponent<Turret>())
						m_trapObj.GetComponent<Turret>().Fire(m_target, m_damageAmount, fireType);
				}
			}
			else if(m_type != TRAP_TYPE.TURRET_A)
			{
				//mash the masher
				m_mash = true;
				//do damage
				for(int i=0; i<m_objectsInRadius.Count; i++)
				{
					GameObject go = m_objectsInRadius[i] as GameObject;
					if(go)
					{
						// Electricity sends the flames fire type too; only MASHER sends normal.
						string fireType = "normal";
						if((m_type == TRAP_TYPE.FLAME_A)||(m_type == TRAP_TYPE.ELECTRICITY_A))
							fireType = "flames";
						// One extra light flash is spawned for each object hit, on top of the
						// timed flashes further down.
						if(m_type == TRAP_TYPE.ELECTRICITY_A)
						{
							if(m_lightFlash)
							{
								//used to giev appearance of flashing lights in electric trap
								GameObject sfxObj = Instantiate(m_lightFlash, m_trapObj.transform.position, Quaternion.identity) as GameObject;
								sfxObj.transform.parent = gameObject.transform;
							}
						}
						if(go.GetComponent<AI>())
						{
							// The divisor is the whole list count, player included; e.g. 16 with
							// one enemy and the player inside gives the enemy 8.
							go.GetComponent<AI>().TakeDamage((m_damageAmount/m_objectsInRadius.Count), this.gameObject, fireType, -1);
							// A kill is counted when health is at or below zero after this hit.
							if (go.GetComponent<AI>().m_health <= 0)
								m_numberOfKills += 1;
						}
						else if((go.GetComponent<Player>())&&(m_damageAmountPlayer > 0.0f))
						{
							// The hit sound plays only if it isn't already playing, so overlapping
							// hits don't restart it.
							go.GetComponent<Player>().TakeDamage(m_damageAmountPlayer);
							if((m_audioPlayerHit)&&(!m_audioPlayerHit.audio.isPlaying))
								m_audioPlayerHit.audio.Play();
						}
					}
				}
			}
			m_damageDelayTime = 0.0f;
		}
		//deactivate
		if(m_trapActive)
		{
			// Active time only advances past the early return above, so a pause, an advert or the
			// player's death freezes it.
			m_activeTime += (1.0f * Time.deltaTime);
			if(m_activeTime > m_activeTimeMax)
			{
				DeactivateTrap();
			}
		}
		//masher
		if(m_type == TRAP_TYPE.MASHER)
		{
			// One mash is a full stroke: both halves ease toward the local origin and snap there
			// within 1 unit, then ease back to their rest poses, snap, and end the mash.
			if(m_mash)
			{
				Vector3 posEnd = new Vector3(0.0f, 0.0f, 0.0f);
				float endOffsetIn = 1.0f;
				float endOffsetOut = 1.0f;
				bool skipB = false;
				if((m_masherAObj)&&(m_masherBObj))
				{
					//masher A
					if(m_masherInwards)
					{
						Vector3 currentPos = m_masherAObj.transform.localPosition;
						Vector3 diff = currentPos - posEnd;
						if(diff.magnitude >= endOffsetIn)
						{
							// Moves a fraction of the remaining gap, so the motion slows near the
							// end; e.g. gap 3, speed 10, dt 0.02 moves 0.6.
							currentPos -= (diff * m_masherSpeed * Time.deltaTime);
							m_masherAObj.transform.localPosition = currentPos;
						}
						else
						{
							// Both halves snap together, and skipB stops B from acting on the
							// flipped direction in this same frame.
							m_masherAObj.transform.localPosition = posEnd;
							m_masherBObj.transform.localPosition = posEnd;
							m_masherInwards = false;
							skipB = true;
						}
					}
					else
					{
						Vector3 currentPos = m_masherAObj.transform.localPosition;
						Vector3 diff = currentPos - m_masherAStartPos;
						if(diff.magnitude >= endOffsetOut)
						{
							currentPos -= (diff * (m_masherSpeed * Time.deltaTime));
							m_masherAObj.transform.localPosition = currentPos;
						}
						else
						{
							m_masherAObj.transform.localPosition = m_masherAStartPos;
							m_masherBObj.transform.localPosition = m_masherBStartPos;
							m_masherInwards = true;
							m_mash = false;
							skipB = true;
						}
					}
					//masher B
					if((m_masherInwards)&&(!skipB))
					{
						// B eases the same way; whichever half arrives first snaps both and flips
						// the direction.
						Vector3 currentPos = m_masherBObj.transform.localPosition;
						Vector3 diff = currentPos - posEnd;
						if(diff.magnitude >= endOffsetIn)
						{
							currentPos -= (diff * m_masherSpeed * Time.deltaTime);
							m_masherBObj.transform.localPosition = currentPos;
						}
						else
						{
							m_masherAObj.transform.localPosition = posEnd;
							m_masherBObj.transform.localPosition = posEnd;
							m_masherInwards = false;
						}
					}
					else if(!skipB)
					{
						Vector3 currentPos = m_masherBObj.transform.localPosition;
						Vector3 diff = currentPos - m_masherBStartPos;
						if(diff.magnitude >= endOffsetOut)
						{
							currentPos -= (diff * (m_masherSpeed * Time.deltaTime));
							m_masherBObj.transform.localPosition = currentPos;
						}
						else
						{
							m_masherAObj.transform.localPosition = m_masherAStartPos;
							m_masherBObj.transform.localPosition = m_masherBStartPos;
							m_masherInwards = true;
							m_mash = false;
						}
					}
				}
			}
		}
		//electrical fx
		if(m_type == TRAP_TYPE.ELECTRICITY_A)
		{
			// Electric traps use MultiAudio here rather than the plain audio source, and they
			// spawn a flash at each interval.
			if(m_trapActive == true)
			{
				m_playSoundTimer += (1.0f * Time.deltaTime);
				if(m_playSoundTimer > m_playSoundTimerMax)
				{
					if((m_audioActive)&&(m_audioActive.GetComponent<MultiAudio>()))
						m_audioActive.GetComponent<MultiAudio>().Play();
					if(m_lightFlash)
					{
						//used to give appearance of flashing lights in electric trap
						GameObject sfxObj = Instantiate(m_lightFlash, m_trapObj.transform.position, Quaternion.identity) as GameObject;
						sfxObj.transform.parent = gameObject.transform;
					}
					m_playSoundTimer = 0.0f;
				}
			}
		}
	}

	void FixedUpdate()
	{
		//move trap up and down, so that turret trap, (eg the bullets) register so that the shockwave trap works,
		//  (this also means that when it collides it, collsion with the wall and floor is registered)
		if(m_moveTo)
		{
			transform.position += m_moveVector;
			m_moveTo = false;
		}
		else
		{
			transform.position -= m_moveVector;
			m_moveTo = true;
		}
		//get turret enemies
		if(m_type == TRAP_TYPE.TURRET_A)
		{
			// The target is the first entry that isn't the player, recomputed every physics step,
			// so the earliest entrant still inside is chosen.
			if(m_objectsInRadius.Count > 0)
			{
				m_target = null;
				for(int i=0; i<m_objectsInRadius.Count; i++)
				{
					GameObject go = m_objectsInRadius[i] as GameObject;
					if(go != m_player)
					{
						m_target = m_objectsInRadius[i] as GameObject;
						break;
					}
				}
			}
			else
				m_target = null;
		}
		// Also passes null when no entry qualifies.
		if((m_type == TRAP_TYPE.TURRET_A)&&(m_trapObj)&&(m_trapObj.GetComponent<Turret>()))
			m_trapObj.GetComponent<Turret>().SetTarget(m_target);
	}

	public void ActiviateTrap()
	{
		//trap must be active for objects in radius list remain correct, a rigidbody is added to the trap shape for collision det.
		if(!gameObject.rigidbody)
		{
			//add rigidbody
			gameObject.AddComponent("Rigidbody");
			if(gameObject.rigidbody)
			{
				// Gravity off and all motion frozen so physics doesn't move the trap by itself;
				// FixedUpdate still shifts its transform.
				gameObject.rigidbody.useGravity = false;
				gameObject.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			}
		}
		m_trapActive = true;
		// Entries from before are dropped; the list refills from the trigger callbacks.
		m_objectsInRadius.Clear();
		m_activeTime = 0.0f;
		// A purchase-time activation waits the full delay before its first tick.
		m_damageDelayTime = 0.0f;
		//switches
		if(m_trapSwitchA)
			m_trapSwitchA.GetComponent<TrapSwitch>().Activiate();
		if(m_trapSwitchB)
			m_trapSwitchB.GetComponent<TrapSwitch>().Activiate();
		//sound
		if((m_audioActive)&&(m_type == TRAP_TYPE.MASHER))
		{
			// Only the masher's sound checks the device sound setting; the else branch plays the
			// sound of other kinds whatever that setting is.
			if((m_deviceSoundEnabled == true)&&(!m_audioActive.audio.isPlaying))
				m_audioActive.audio.Play();
		}
		else if((m_audioActive)&&(!m_audioActive.audio.isPlaying))
			m_audioActive.audio.Play();
		if(m_type == TRAP_TYPE.MASHER)
		{
			// The next mash starts with the inward stroke.
			m_masherInwards = true;
			//animations
			if((m_masherAObj)&&(m_masherBObj))
			{
				m_masherAObj.animation.CrossFade("spikesout");
				m_masherBObj.animation.CrossFade("spikesout");
			}
		}
		else if(m_type == TRAP_TYPE.FLAME_A)
		{
			//create particles
			if(m_pfxObj)
			{
				// One particle instance per gout, parented to it so it follows the gout.
				for(int i=0; i<m_flameGouts.Count; i++)
				{
					GameObject go = m_flameGouts[i] as GameObject;
					if(go)
					{
						GameObject pfx = Instantiate(m_pfxObj, go.transform.position, m_pfxObj.transform.rotation) as GameObject;
						pfx.transform.parent = go.transform;
						m_pfxStore.Add(pfx);
					}
				}
			}
		}
		else if(m_type == TRAP_TYPE.ELECTRICITY_A)
		{
			//electrical fx
			if(m_pfxObj)
			{
				if(m_trapObj)
				{
					GameObject pfx = Instantiate(m_pfxObj, m_trapObj.transform.position, m_pfxObj.transform.rotation) as GameObject;
					pfx.transform.parent = m_trapObj.transform;
					m_pfxStore.Add(pfx);
				}
				// A holder is instanced only if its prefab and its marker exist and no earlier
				// instance remains; holders aren't parented to the trap.
				if((m_pfxHolder1)&&(m_pfxHolder1Pos)&&(!m_pfxHolder1Store))
					m_pfxHolder1Store = Instantiate(m_pfxHolder1, m_pfxHolder1Pos.transform.position, m_pfxHolder1Pos.transform.rotation) as GameObject;
				if((m_pfxHolder2)&&(m_pfxHolder2Pos)&&(!m_pfxHolder2Store))
					m_pfxHolder2Store = Instantiate(m_pfxHolder2, m_pfxHolder2Pos.transform.position, m_pfxHolder2Pos.transform.rotation) as GameObject;
				if((m_pfxHolder3)&&(m_pfxHolder3Pos)&&(!m_pfxHolder3Store))
					m_pfxHolder3Store = Instantiate(m_pfxHolder3, m_pfxHolder3Pos.transform.position, m_pfxHolder3Pos.transform.rotation) as GameObject;
				if((m_pfxHolder4)&&(m_pfxHolder4Pos)&&(!m_pfxHolder4Store))
					m_pfxHolder4Store = Instantiate(m_pfxHolder4, m_pfxHolder4Pos.transform.position, m_pfxHolder4Pos.transform.rotation) as GameObject;
			}
		}
		else if((m_type == TRAP_TYPE.TURRET_A)&&(m_trapObj)&&(m_trapObj.GetComponent<Turret>()))
			m_trapObj.GetComponent<Turret>().SetActive(true);
	}

	public void DeactivateTrap()
	{
		//remove rigidbody
		if(gameObject.rigidbody)
			Destroy(gameObject.rigidbody);
		m_trapActive = false;
		// Emptied so no stale entries carry into the next activation.
		m_objectsInRadius.Clear();
		m_activeTime = 0.0f;
		m_damageDelayTime = 0.0f;
		//switches
		if(m_trapSwitchA)
			m_trapSwitchA.GetComponent<TrapSwitch>().Deactiviate();
		if(m_trapSwitchB)
			m_trapSwitchB.GetComponent<TrapSwitch>().Deactiviate();
		//sound
		if(m_audioActive)
			m_audioActive.audio.Stop();
		if((m_audioDeactivate)&&(!m_audioDeactivate.audio.isPlaying))
			m_audioDeactivate.audio.Play();
		if(m_type == TRAP_TYPE.MASHER)
		{
			// Outward direction, so a mash in progress, which Update keeps running while inactive,
			// retracts to rest instead of closing.
			m_masherInwards = false;
			//animations
			if((m_masherAObj)&&(m_masherBObj))
			{
				m_masherAObj.animation.CrossFade("spikesin");
				m_masherBObj.animation.CrossFade("spikesin");
			}
		}
		else if(m_type == TRAP_TYPE.FLAME_A)
		{
			//set particles to timer
			for(int i=0; i<m_pfxStore.Count; i++)
			{
				GameObject go = m_pfxStore[i] as GameObject;
				if((go)&&(go.GetComponent<PFXTimed>()))
				{
					// Each instance's timer is enabled before the list forgets it.
					go.GetComponent<PFXTimed>().m_timerEnabled = true;
				}
			}
			m_pfxStore.Clear();
		}
		//set electric particles to timer
		else if(m_type == TRAP_TYPE.ELECTRICITY_A)
		{
			for(int i=0; i<m_pfxStore.Count; i++)
			{
				GameObject go = m_pfxStore[i] as GameObject;
				if((go)&&(go.GetComponent<PFXTimed>()))
				{
					go.GetComponent<PFXTimed>().m_timerEnabled = true;
				}
			}
			m_pfxStore.Clear();
			// Holder instances stay referenced, so the check in ActiviateTrap blocks a new one
			// until the old one is destroyed.
			if(m_pfxHolder1Store)
				m_pfxHolder1Store.GetComponent<PFXTimed>().m_timerEnabled = true;
			if(m_pfxHolder2Store)
				m_pfxHolder2Store.GetComponent<PFXTimed>().m_timerEnabled = true;
			if(m_pfxHolder3Store)
				m_pfxHolder3Store.GetComponent<PFXTimed>().m_timerEnabled = true;
			if(m_pfxHolder4Store)
				m_pfxHolder4Store.GetComponent<PFXTimed>().m_timerEnabled = true;
		}
		else if((m_type == TRAP_TYPE.TURRET_A)&&(m_trapObj)&&(m_trapObj.GetComponent<Turret>()))
			m_trapObj.GetComponent<Turret>().SetActive(false);
	}

	//finds the trap's named child objects, searching all levels
	void GetChildrenObjects(GameObject a_object)
	{
		if(!a_object)
			return;
		if(a_object.transform.GetChildCount() <= 0)
			return;
		for(int i=0; i<a_object.transform.GetChildCount(); i++)
		{
			GameObject go = a_object.transform.GetChild(i).gameObject;
			// Exact names at any depth, children in index order; a later match overwrites the
			// field, except flameGout, which collects every match. ElectricTrap and Turret both
			// fill m_trapObj.
			if(go.name == "MasherA")
				m_masherAObj = go;
			else if(go.name == "MasherB")
				m_masherBObj = go;
			else if(go.name == "TrapSwitchA")
				m_trapSwitchA = go;
			else if(go.name == "TrapSwitchB")
				m_trapSwitchB = go;
			else if(go.name == "flameGout")
				m_flameGouts.Add(go);
			else if(go.name == "ElectricTrap")
				m_trapObj = go;
			else if(go.name == "Turret")
				m_trapObj = go;
			else if(go.name == "m_pfxHolder1Pos")
				m_pfxHolder1Pos = go;
			else if(go.name == "m_pfxHolder2Pos")
				m_pfxHolder2Pos = go;
			else if(go.name == "m_pfxHolder3Pos")
				m_pfxHolder3Pos = go;
			else if(go.name == "m_pfxHolder4Pos")
				m_pfxHolder4Pos = go;
			//recursion
			GetChildrenObjects(go);
		}
	}

	void OnTriggerEnter(Collider a_collider)
    {
		//enemies
        if((a_collider.gameObject.tag == "Enemy")||(a_collider.gameObject.tag == "Player"))
		{
			// The scan makes a second enter event for the same object add nothing.
			for(int i=0; i<m_objectsInRadius.Count; i++)
			{
				GameObject go = m_objectsInRadius[i] as GameObject;
				if(go == a_collider.gameObject)
					return;
			}
			//add object
			m_objectsInRadius.Add(a_collider.gameObject);
		}
    }
	
	//remove ai as enemy moves away from group. add ai when enemy enters area (ie its alive again)
    void OnTriggerExit(Collider a_collider)
    {
		//enemies
        if((a_collider.gameObject.tag == "Enemy")||(a_collider.gameObject.tag == "Player"))
		{
			// Removes the matching entry; since entry blocks duplicates, there is at most one.
			for(int i=0; i<m_objectsInRadius.Count; i++)
			{
				GameObject go = m_objectsInRadius[i] as GameObject;
				if(go == a_collider.gameObject)
				{
					//remove object
					m_objectsInRadius.Remove(go);
					return;
				}
			}
		}
    }
}
