using UnityEngine;

public class ItemDef
{
	public enum ItemCategory { WEAPON, ARMOR, CONSUMABLE, MISC };
	
	public string id;
	public string name;
	public ItemCategory category;
	public Inventory.EquipSlot slot;
	public bool hasGuiPrefab;
	
	// The icon art is missing: a blank placeholder named after the item.
	public Texture getGuiIconTexture() {
		Texture icon = new Texture();
		icon.name = id;
		return icon;
	}
}
