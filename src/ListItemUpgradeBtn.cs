using UnityEngine;

/// <summary>
/// A row's buy button: holds the row's item. An empty row's button stays hidden.
/// </summary>
public class ListItemUpgradeBtn : MonoBehaviour
{
	private GameObject m_item;
	private bool m_empty = false;
	
	public void SetItem(GameObject a_item)
	{
		m_item = a_item;
	}
	
	public GameObject GetItem()
	{
		return m_item;
	}
	
	public void SetEmpty()
	{
		m_empty = true;
		SetActive(false);
	}
	
	public void SetActive(bool a_active)
	{
		bool show = a_active && !m_empty;
		
		renderer.enabled = show;
		GetComponent<UIButton>().controlIsEnabled = show;
	}
}
