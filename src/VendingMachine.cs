/*
 * A shop machine that sells one upgrade for ZBucks. Start builds the price text, and
 * GetDescription adds a keyboard hint on the "Other" platform. Purchase checks the balance, spends
 * it, refreshes the total label, applies the effect chosen by m_type and plays a particle effect.
 */
using UnityEngine;

public class VendingMachine : MonoBehaviour 
{
	public VENDING_MACHINE_STATE m_type;
	
	private GameObject m_constantObj = null;
	private GameObject m_player = null;
	
	public GameObject m_vendingMachineObj = null;
	public GameObject m_usePFX = null;
	public GameObject m_usePFXPos = null;
	
	public int m_cost = 3;
	/// <summary>
	/// Cash granted by a CASH purchase, whatever m_cost is.
	/// </summary>
	private int m_cashExchangeAmount = 100;
	
	private string m_description = string.Empty;
	public string m_descriptionPart1 = string.Empty;
	public string m_descriptionPart2 = string.Empty;
	
	// Use this for initialization
	void Start () 
	{
		m_constantObj = GameObject.FindWithTag("ConstantObj");
		m_player = GameObject.FindWithTag("Player");
		
		// With a cost of 3, the text reads part 1, a space, 3, a space, then part 2. The cost is
		// fixed here, so later changes to m_cost don't change the text.
		m_description+=m_descriptionPart1 + " " + m_cost + " "+ m_descriptionPart2;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public string GetDescription()
	{
		string l_pcExtraText = string.Empty;
		if( m_constantObj && m_constantObj.GetComponent<ConstantObj>().PlatformIs() == "Other" )
		{
			l_pcExtraText = " (Press \"E\")";
		}
		return m_description + l_pcExtraText;
	}
	
	public bool Purchase()
	{
		// Found again on each purchase instead of using the field set in Start.
		GameObject l_constantObj = GameObject.FindWithTag("ConstantObj");
		// If any check fails, nothing is spent or applied, and false is returned.
		if( l_constantObj && m_player && l_constantObj.GetComponent<ConstantObj>().GetZBucks() >= m_cost )
		{
			l_constantObj.GetComponent<ConstantObj>().SpendZBucks(m_cost);	
			
			GameObject l_zBucksTotal = GameObject.FindWithTag("Z-BucksTotal");
			if( l_zBucksTotal )
				l_zBucksTotal.GetComponent<SpriteText>().Text = l_constantObj.GetComponent<ConstantObj>().GetZBucks().ToString();
			
			// Improvements
			if( m_type == VENDING_MACHINE_STATE.CASH )
				m_player.GetComponent<Player>().AddCash(m_cashExchangeAmount);
			else if( m_type == VENDING_MACHINE_STATE.ARMOUR )
			{
				m_player.GetComponent<Player>().SetArmourEnabled(true);
				m_player.GetComponent<Player>().ResetArmour();
			}
			else if( m_type == VENDING_MACHINE_STATE.QUICK_REPAIR )
			{
				m_player.GetComponent<Player>().SetQuickFixOnceOff(true);
			}
			else if( m_type == VENDING_MACHINE_STATE.SPEED )
			{
				m_player.GetComponent<Player>().SetSprintPurchasedOnceOff(true);
			}
			
			// Use PFX
			if( m_usePFX && m_usePFXPos )
			{
				GameObject l_usePFX = (GameObject)Instantiate(m_usePFX, m_usePFXPos.transform.position, m_usePFXPos.transform.rotation);
				// The effect is parented to its spawn point, so it follows that object.
				l_usePFX.transform.parent = m_usePFXPos.transform;
			}
			
			return true;
		}
		return false;
	}
	
	public void PlayOpenAnimation()
	{
		if( m_vendingMachineObj )
			m_vendingMachineObj.animation.CrossFade("open");
	}
	
	public void PlayCloseAnimation()
	{
		if( m_vendingMachineObj )
			m_vendingMachineObj.animation.CrossFade("close");
	}
}
