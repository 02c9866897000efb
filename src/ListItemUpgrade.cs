using UnityEngine;

/// <summary>
/// A row of the upgrades and purchases lists: the parts ListUpgrades and ListPurchases fill in.
/// </summary>
public class ListItemUpgrade : MonoBehaviour
{
	public GameObject m_name;
	public GameObject m_cost;
	public GameObject m_icon;
	public GameObject m_description;
	public GameObject m_btnUpgrade;
}
