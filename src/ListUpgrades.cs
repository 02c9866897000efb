/*
 * Builds the scroll list on this object from ConstantObj.m_items at scene start, one row per entry
 * in array order, each cloned from a prefab and filled with the entry's name, cost, icon and
 * description. Each row's button is bound to its entry. Rows not yet purchased get BtnPurchase as
 * a tap handler, and rows not named "empty" are registered with the controller menu's Z-BUCK
 * upgrade buttons. A tap buys the entry only when the player's Z-BUCK balance covers its cost, and
 * otherwise shows a notification.
 */
using UnityEngine;

public class ListUpgrades : MonoBehaviour {
	public GameObject m_listItem;
	public GameObject m_listItemEmpty;
	public Material m_clearHackMaterial;
	
	
	void Start(){
		GameObject constObj =  GameObject.FindWithTag("ConstantObj");
		GameObject xperiaContObj =  GameObject.FindWithTag("XperiaController");
		
		if(m_listItem && constObj){
			UIScrollList sl = GetComponent<UIScrollList>();
			
			for(int i = 0; i < constObj.GetComponent<ConstantObj>().m_items.Length; i++)
			{
				GameObject obj = constObj.GetComponent<ConstantObj>().m_items[i];
				GameObject item;
				// An entry named "empty" becomes a placeholder row: it uses the empty-row prefab,
				// and further down its name and cost text are cleared after being set and its
				// button gets SetEmpty.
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
				
				// Purchased rows never get the tap handler, and m_clearHackMaterial, if assigned,
				// replaces the button material.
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
					xperiaContObj.GetComponent<XperiaControlsMenu>().AddZBucksMenuUpgradeBtn( item.GetComponent<ListItemUpgrade>().m_btnUpgrade );
				}
				
				GetComponent<UIScrollList>().AddItem(item);
			}
		}
	}
	
	void BtnPurchase( ref POINTER_INFO ptr ){
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP ){
			GameObject constObj =  GameObject.FindWithTag("ConstantObj");
			// A balance equal to the cost is enough: with 150 Z-BUCKs a 150-cost upgrade is
			// bought, while with 120 the notification branch runs.
			if( constObj.GetComponent<ConstantObj>().GetZBucks() >= ptr.targetObj.gameObject.GetComponent<ListItemUpgradeBtn>().GetItem().GetComponent<ItemObj>().m_cost ){
				ptr.targetObj.gameObject.GetComponent<ListItemUpgradeBtn>().GetItem().GetComponent<ItemObj>().Purchase();
			}else{//not enough z-bucks to purchase item
				// With no object tagged NotificationObj, a tap without enough Z-BUCKs does nothing
				// visible.
				GameObject note = GameObject.FindWithTag("NotificationObj");
				if(note){
					note.GetComponent<NotificationObj>().SetText("You don't have enough Z-BUCKs for this upgrade");
					note.GetComponent<NotificationObj>().Display(true, 5.0f);
				}
			}
		}
	}
}//END class
