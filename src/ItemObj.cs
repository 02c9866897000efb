using UnityEngine;

/// <summary>
/// A shop item: a Z-Bucks upgrade (ConstantObj.m_items) or an in-app purchase
/// (ConstantObj.m_itemsPurchases). Owned state is kept in PlayerPrefs under m_purchaseCode.
/// </summary>
public class ItemObj : MonoBehaviour
{
	public string m_purchaseCode = string.Empty;
	public string m_name = string.Empty;
	public string m_description = string.Empty;
	public float m_cost = 0.0f;
	public Material m_icon;
	public bool m_mustHash = true;
	public bool m_isPurchased = false;
	
	void Awake()
	{
		// read the owned state back
		CheckIfPurchased();
	}
	
	public void CheckIfPurchased()
	{
		m_isPurchased = PlayerPrefs.GetInt(m_purchaseCode, 0) == 1;
	}
	
	// Z-Bucks items spend their cost, others go to billing
	public void Purchase()
	{
		if(m_isPurchased)
		{
			return;
		}
		
		ConstantObj constantObj = GameObject.FindWithTag("ConstantObj").GetComponent<ConstantObj>();
		if(System.Array.IndexOf(constantObj.m_items, gameObject) >= 0)
		{
			Purchased();
			constantObj.SpendZBucks(m_cost);
		}
		else
		{
			GameObject.FindWithTag("InAppPurchases").GetComponent<InAppPurchases>().PurchaseItem(m_purchaseCode);
		}
	}
	
	public void Purchased()
	{
		SetPurchased(true);
	}
	
	public void Refund()
	{
		SetPurchased(false);
	}
	
	// store the state and the hash, or the next start's check fails
	void SetPurchased(bool a_purchased)
	{
		m_isPurchased = a_purchased;
		PlayerPrefs.SetInt(m_purchaseCode, a_purchased ? 1 : 0);
		GameObject.FindWithTag("ConstantObj").GetComponent<ConstantObj>().StoreHash();
	}
}
