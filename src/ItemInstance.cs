using System.Collections.Generic;

public class ItemInstance
{
	public ItemDef def;
	public int currentQuantity = 1;
	public bool isStolen;
	public List<string> enchantments = new List<string>();
	
	public ItemInstance(ItemDef def) {
		this.def = def;
	}
	
	public bool hasGuiPrefab() {
		return def.hasGuiPrefab;
	}
	
	public void cloneEnchantments(ItemInstance source) {
		enchantments = new List<string>(source.enchantments);
	}
}
