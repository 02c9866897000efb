using UnityEngine;
using System.Collections;

/// <summary>
/// The player (tag Player). Holds a current and a secondary weapon made from m_guns, his health,
/// armour and cash, and tells the buy prompt, camera and drop button what he is doing.
/// </summary>
public class Player : MonoBehaviour
{
	public GameObject m_camera;
	public GameObject[] m_guns; // weapon prefabs by number; 12 and 13 are Drop weapons, the rest Gun
	public float m_speedMax = 10.0f;
	public bool m_godMode = false;
	public float m_health = 100.0f;	// enemies and traps hit for 10, PCControls' cheat key takes 4.5
	public float m_armourMax = 50.0f;
	public int m_cash = 500;
	public float m_sprintSpeedMultiplier = 1.5f;

	private float m_armour = 0.0f;
	private bool m_armourEnabled = false;
	private bool m_quickFixOnceOff = false;
	private bool m_sprintPurchased = false;
	private int m_randomBoxUseCount = 0;

	private GameObject m_currentGun = null;
	private GameObject m_secondaryGun = null;
	private int m_currentGunIndex = -1;
	private int m_secondaryGunIndex = -1;
	private GameObject m_target = null;

	private GameObject m_scripts = null;
	private GameObject m_dropBtn = null;
	private GameObject m_touchedObject = null;

	private ArrayList m_proximityMines = new ArrayList();
	private ArrayList m_chemicalBombs = new ArrayList();

	void Awake()
	{
		m_scripts = GameObject.FindWithTag("Scripts");
		m_dropBtn = GameObject.FindWithTag("DropBtn");

		// Starts with weapon 0
		SwitchWeapons(0);
		AddCash(0);
	}

	void Update()
	{
		// The drop button shows only while a Drop weapon is current
		if( m_dropBtn )
		{
			if( m_currentGun && m_currentGun.GetComponent<Drop>() )
				m_dropBtn.GetComponent<DropBtn>().Show();
			else
				m_dropBtn.GetComponent<DropBtn>().Hide();
		}
	}

	void LateUpdate()
	{
		// After the controls have moved him
		if( m_camera )
			m_camera.GetComponent<PlayerCamera>().PositionCamera(transform.position);
	}

	// Health and armour
	public bool GetIsDead()
	{
		return m_health <= 0.0f;
	}

	public float GetHealth()
	{
		return m_health;
	}

	public void SetHealth(float a_health)
	{
		m_health = a_health;
	}

	/// <summary>
	/// Armour takes the damage first while enabled; what it cannot take goes to health.
	/// </summary>
	public void TakeDamage(float a_amount)
	{
		if( m_godMode || GetIsDead() )
			return;

		if( m_armourEnabled )
		{
			m_armour -= a_amount;
			a_amount = 0.0f;
			if( m_armour <= 0.0f )
			{
				a_amount = -m_armour;
				m_armour = 0.0f;
				m_armourEnabled = false;
			}
		}
		m_health -= a_amount;

		if( m_camera )
			m_camera.GetComponent<PlayerCamera>().SetCameraShake(true);
	}

	public void SetArmourEnabled(bool a_enabled)
	{
		m_armourEnabled = a_enabled;
	}

	public void ResetArmour()
	{
		m_armour = m_armourMax;
	}

	// Cash
	public int GetCash()
	{
		return m_cash;
	}

	public void SpendCash(int a_amount)
	{
		AddCash(-a_amount);
	}

	public void AddCash(int a_amount)
	{
		m_cash += a_amount;

		GameObject l_cashLbl = GameObject.FindWithTag("CashTotal");
		if( l_cashLbl )
			l_cashLbl.GetComponent<SpriteText>().Text = m_cash.ToString();
	}

	// Vending machine upgrades
	public void SetQuickFixOnceOff(bool a_value)
	{
		m_quickFixOnceOff = a_value;
	}

	/// <summary>
	/// The entry point reads this and completes its repair at once, then clears it.
	/// </summary>
	public bool GetQuickFixOnceOff()
	{
		return m_quickFixOnceOff;
	}

	public void SetSprintPurchasedOnceOff(bool a_value)
	{
		// The boost is given once, however often it is bought
		if( a_value && !m_sprintPurchased )
		{
			m_speedMax *= m_sprintSpeedMultiplier;
			m_sprintPurchased = true;
		}
	}

	public void IncreaseRandomBoxUseCount()
	{
		m_randomBoxUseCount++;
	}

	public void RegisterProximityMine(GameObject a_mine)
	{
		m_proximityMines.Add(a_mine);
	}

	public void RegisterChemicalBomb(GameObject a_bomb)
	{
		m_chemicalBombs.Add(a_bomb);
	}

	// Weapons
	public int GetCurrentGunIndex()
	{
		return m_currentGunIndex;
	}

	public int GetSecondaryGunIndex()
	{
		return m_secondaryGunIndex;
	}

	/// <summary>
	/// The current weapon: refill its ammo. The secondary: make it current (refilled if empty).
	/// Any other: it becomes current and the old current becomes secondary.
	/// </summary>
	public void SwitchWeapons(int a_index)
	{
		if( a_index == m_currentGunIndex )
		{
			m_currentGun = RefillGun(m_currentGun, a_index);
		}
		else if( a_index == m_secondaryGunIndex )
		{
			SwitchWeaponFocus(false, false);
			if( GunIsOutOfAmmo(m_currentGun) )
				m_currentGun = RefillGun(m_currentGun, a_index);
		}
		else
		{
			if( m_secondaryGun )
				Destroy(m_secondaryGun);
			m_secondaryGun = m_currentGun;
			m_secondaryGunIndex = m_currentGunIndex;
			if( m_secondaryGun )
				m_secondaryGun.SetActiveRecursively(false);

			m_currentGun = CreateGun(a_index);
			m_currentGunIndex = a_index;
		}

		WeaponsStatsDisplay();
		RefreshBuyDescription();
	}

	/// <summary>
	/// Swaps current and secondary. Drop asks for it with a_outOfAmmo when it has run empty; the
	/// swap is the same.
	/// </summary>
	public void SwitchWeaponFocus(bool a_updateDisplay, bool a_outOfAmmo)
	{
		if( !m_secondaryGun )
			return;

		GameObject l_gun = m_currentGun;
		int l_index = m_currentGunIndex;
		m_currentGun = m_secondaryGun;
		m_currentGunIndex = m_secondaryGunIndex;
		m_secondaryGun = l_gun;
		m_secondaryGunIndex = l_index;

		m_secondaryGun.SetActiveRecursively(false);
		m_currentGun.SetActiveRecursively(true);
		// RepositionGun adds the offset and hands the fire delay to the controls
		m_currentGun.transform.localPosition = Vector3.zero;
		if( m_currentGun.GetComponent<Drop>() )
			m_currentGun.GetComponent<Drop>().RepositionGun();
		else
			m_currentGun.GetComponent<Gun>().RepositionGun();

		if( a_updateDisplay )
		{
			WeaponsStatsDisplay();
			RefreshBuyDescription();
		}
	}

	public bool IsAmmoFull()
	{
		if( !m_currentGun )
			return false;
		if( m_currentGun.GetComponent<Drop>() )
			return m_currentGun.GetComponent<Drop>().IsAmmoFull();
		return m_currentGun.GetComponent<Gun>().IsAmmoFull();
	}

	public bool IsOutOfAmmoSecondaryGun()
	{
		return m_secondaryGun && GunIsOutOfAmmo(m_secondaryGun);
	}

	/// <summary>
	/// The max ammo pickup: both weapons full again.
	/// </summary>
	public void MaxAmmo()
	{
		m_currentGun = RefillGun(m_currentGun, m_currentGunIndex);
		if( m_secondaryGun )
		{
			m_secondaryGun = RefillGun(m_secondaryGun, m_secondaryGunIndex);
			m_secondaryGun.SetActiveRecursively(false);
		}
		WeaponsStatsDisplay();
	}

	public void ReloadManual()
	{
		if( m_currentGun && m_currentGun.GetComponent<Gun>() )
			m_currentGun.GetComponent<Gun>().Reload();
	}

	public void SetTarget(GameObject a_target)
	{
		m_target = a_target;
	}

	/// <summary>
	/// Fires the current weapon at the target (straight ahead without one).
	/// </summary>
	public void Fire(bool a_fire)
	{
		if( !a_fire || GetIsDead() || !m_currentGun )
			return;

		if( m_currentGun.GetComponent<Drop>() )
			m_currentGun.GetComponent<Drop>().Fire(gameObject, m_target);
		else
			m_currentGun.GetComponent<Gun>().Fire(gameObject, m_target);
	}

	/// <summary>
	/// Weapon name and ammo on the HUD text tagged WeaponStats.
	/// </summary>
	public void WeaponsStatsDisplay()
	{
		GameObject l_statsLbl = GameObject.FindWithTag("WeaponStats");
		if( !l_statsLbl || !m_currentGun )
			return;

		string l_text = m_guns[m_currentGunIndex].name + " ";
		if( m_currentGun.GetComponent<Drop>() )
			l_text += m_currentGun.GetComponent<Drop>().GetAmmo();
		else
			l_text += m_currentGun.GetComponent<Gun>().GetClip() + "/" + m_currentGun.GetComponent<Gun>().GetAmmo();
		l_statsLbl.GetComponent<SpriteText>().Text = l_text;
	}

	public void SetMovement(string a_animation)
	{
		if( animation )
			animation.CrossFade(a_animation);
	}

	/// <summary>
	/// For the sticks: moves him along a_stick (up is +z) at up to m_speedMax and plays the walk
	/// for that direction against his facing, as PCControls does.
	/// </summary>
	public void Move(Vector2 a_stick)
	{
		Vector3 l_move = new Vector3(a_stick.x, 0.0f, a_stick.y);
		transform.position += l_move * (m_speedMax * Time.deltaTime);

		float l_rightDot = Vector3.Dot(transform.right, l_move.normalized);
		float l_fwdDot = Vector3.Dot(transform.forward, l_move.normalized);
		if( l_move == Vector3.zero )
			SetMovement("idle");
		else if( l_rightDot < -0.6f )
			SetMovement("left");
		else if( l_rightDot > 0.6f )
			SetMovement("right");
		else if( l_fwdDot >= 0.0f )
			SetMovement("forward");
		else
			SetMovement("backwards");
	}

	// Weapon objects, children of the player
	GameObject CreateGun(int a_index)
	{
		GameObject l_gun = Instantiate(m_guns[a_index], transform.position, transform.rotation) as GameObject;
		l_gun.transform.parent = transform;
		if( l_gun.GetComponent<Drop>() )
		{
			l_gun.GetComponent<Drop>().SetIndexID(a_index);
			l_gun.GetComponent<Drop>().SetPlayer(gameObject);
		}
		else
		{
			l_gun.GetComponent<Gun>().SetIndexID(a_index);
			l_gun.GetComponent<Gun>().SetPlayer(gameObject);
		}
		return l_gun;
	}

	// A new weapon of the same number is a full one
	GameObject RefillGun(GameObject a_gun, int a_index)
	{
		if( a_gun )
			Destroy(a_gun);
		return CreateGun(a_index);
	}

	bool GunIsOutOfAmmo(GameObject a_gun)
	{
		if( a_gun.GetComponent<Drop>() )
			return a_gun.GetComponent<Drop>().IsOutOfAmmo();
		return a_gun.GetComponent<Gun>().IsOutOfAmmo();
	}

	void RefreshBuyDescription()
	{
		if( m_scripts )
			m_scripts.GetComponent<BuyBtn>().RefreshDescription();
	}

	// Purchasables: the buy prompt offers what he touches
	public GameObject GetTouchedObject()
	{
		return m_touchedObject;
	}

	void OnTriggerEnter(Collider a_other)
	{
		string l_tag = a_other.gameObject.tag;
		if( l_tag == "Door" || l_tag == "BuyGun" || l_tag == "GunBox" || l_tag == "VendingMachine" || l_tag == "TrapSwitch" || l_tag == "Power" )
		{
			m_touchedObject = a_other.gameObject;
			if( m_scripts )
				m_scripts.GetComponent<BuyBtn>().SetObject(m_touchedObject);
		}

		if( l_tag == "VendingMachine" )
			a_other.gameObject.GetComponent<VendingMachine>().PlayOpenAnimation();
	}

	void OnTriggerExit(Collider a_other)
	{
		if( a_other.gameObject == m_touchedObject )
		{
			m_touchedObject = null;
			if( m_scripts )
				m_scripts.GetComponent<BuyBtn>().SetObject(null);
		}

		if( a_other.gameObject.tag == "VendingMachine" )
			a_other.gameObject.GetComponent<VendingMachine>().PlayCloseAnimation();
	}
}
