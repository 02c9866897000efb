/*
 * Fills the scroll list on this object with one row per entry of ConstantObj.m_itemsPurchases, in
 * array order, when the scene starts. Each row is cloned from a prefab and filled with the entry's
 * name, cost, icon and description, and its button is bound to that entry. Rows not yet purchased
 * get BtnPurchase as a tap handler, and rows not named "empty" are also registered with the
 * controller menu object. A later tap calls Purchase on the entry bound to the tapped button.
 */
using UnityEngine;

public class ListPurchases : MonoBehaviour {
	public GameObject m_listItem;
	public GameObject m_listItemEmpty;
	public Material m_clearHackMaterial;
	
	void Start(){
		GameObject constObj =  GameObject.FindWithTag("ConstantObj");
		GameObject xperiaContObj =  GameObject.FindWithTag("XperiaController");
		
		// Without a row prefab or an object tagged ConstantObj, no rows are built and the list
		// stays as it was.
		if(m_listItem && constObj){
			UIScrollList sl = GetComponent<UIScrollList>();
			
			for(int i = 0; i < constObj.GetComponent<ConstantObj>().m_itemsPurchases.Length; i++)
			{
				GameObject obj = constObj.GetComponent<ConstantObj>().m_itemsPurchases[i];
				GameObject item;
				// Entries named "empty" use the empty-row prefab, and the same name test later
				// clears their name and cost text and calls SetEmpty on their button.
				if(obj.GetComponent<ItemObj>().m_name == "empty"){
					item = Instantiate(m_listItemEmpty, m_listItemEmpty.transform.position, m_listItemEmpty.transform.rotation) as GameObject;
				}else{
					item = Instantiate(m_listItem, m_listItem.transform.position, m_listItem.transform.rotation) as GameObject;
				}
				
				item.GetComponent<ListItemUpgrade>().m_name.GetComponent<SpriteText>().Text = obj.GetComponent<ItemObj>().m_name;
				item.GetComponent<ListItemUpgrade>().m_cost.GetComponent<SpriteText>().Text = obj.GetComponent<ItemObj>().m_cost.ToString();
				item.GetComponent<ListItemUpgrade>().m_icon.renderer.material = obj.GetComponent<ItemObj>().m_icon;
				item.GetComponent<ListItemUpgrade>().m_description.GetComponent<SpriteText>().Text = obj.GetComponent<ItemObj>().m_description;
				
				item.GetComponent<ListItemUpgrade>().m_btnUpgrade.GetComponent<ListItemUpgradeBtn>().SetItem( obj );
				
				// Purchased rows never get the tap handler, so BtnPurchase cannot run for them,
				// and their button shows m_clearHackMaterial when one is assigned.
				if(obj.GetComponent<ItemObj>().m_isPurchased){
					item.GetComponent<ListItemUpgrade>().m_btnUpgrade.GetComponent<ListItemUpgradeBtn>().GetItem().GetComponent<ItemObj>().m_isPurchased = true;
					if(m_clearHackMaterial){
						item.GetComponent<ListItemUpgrade>().m_btnUpgrade.renderer.material = m_clearHackMaterial;
					}
				}else{
					item.GetComponent<ListItemUpgrade>().m_btnUpgrade.GetComponent<UIButton>().AddInputDelegate(BtnPurchase);
				}
				
				if(obj.GetComponent<ItemObj>().m_name == "empty"){
					item.GetComponent<ListItemUpgrade>().m_btnUpgrade.GetComponent<ListItemUpgradeBtn>().SetEmpty();
					item.GetComponent<ListItemUpgrade>().m_name.GetComponent<SpriteText>().Text = string.Empty;
					item.GetComponent<ListItemUpgrade>().m_cost.GetComponent<SpriteText>().Text = string.Empty;
				}else{
					//buttons that require clicking
					xperiaContObj.GetComponent<XperiaControlsMenu>().AddPurchasesMenuUpgradeBtn( item.GetComponent<ListItemUpgrade>().m_btnUpgrade );
				}
				
				GetComponent<UIScrollList>().AddItem(item);
			}
		}
	}
	
	/// <summary>
	/// Reacts only to TAP events and buys the bound entry with no balance or cost check, as long as
	/// an object tagged ConstantObj exists.
	/// </summary>
	void BtnPurchase( ref POINTER_INFO ptr ){
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ){
			GameObject constObj =  GameObject.FindWithTag("ConstantObj");
			if(constObj){
				ptr.targetObj.gameObject.GetComponent<ListItemUpgradeBtn>().GetItem().GetComponent<ItemObj>().Purchase();
			}
		}
	}
}//END class
