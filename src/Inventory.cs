using System.Collections.Generic;
using UnityEngine;
using KeyTool;

public class Inventory : MonoBehaviour
{
	public enum EquipSlot { NONE, HAND, BODY, HEAD };
	
	protected int gold;
	protected List<ItemInstance> items = new List<ItemInstance>();
	
	public ItemInstance addItemInstance(ItemDef def) {
		ItemInstance iinst = new ItemInstance(def);
		items.Add(iinst);
		return iinst;
	}
	
	public void removeItemInstance(ItemInstance iinst) { items.Remove(iinst); }
	public List<ItemInstance> getAllItems() { return new List<ItemInstance>(items); }
	public List<ItemInstance> getItemsBySlot(EquipSlot slot) { return items.FindAll(i => i.def.slot == slot); }
	public List<ItemInstance> getItemsByCategory(ItemDef.ItemCategory cat) { return items.FindAll(i => i.def.category == cat); }
	public int getGold() { return gold; }
	public void setGold(int g) { gold = g; }
	public void modifyGold(int delta) { gold += delta; }
	
// SAVE LOAD ===========================================================================
	public void saveData(DataTable data) {
		data.setInt("gold", gold);
		data.setInt("items", items.Count);
		for (int i=0; i<items.Count; i++) {
			data.setString("item"+i, items[i].def.id);
			data.setInt("quantity"+i, items[i].currentQuantity);
			data.setBool("stolen"+i, items[i].isStolen);
		}
	}
	
	public void loadData(DataTable data) {
		gold = data.getInt("gold", 0);
		items.Clear();
		for (int i=0; i<data.getInt("items", 0); i++) {
			ItemInstance iinst = addItemInstance(ItemDefMgr.getItemDef(data.getString("item"+i)));
			iinst.currentQuantity = data.getInt("quantity"+i, 1);
			iinst.isStolen = data.getBool("stolen"+i);
		}
	}
}
