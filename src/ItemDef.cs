using UnityEngine;

/// <summary>
/// An item's definition, read from StreamingAssets/items.txt.
/// </summary>
public class ItemDef
{
	public enum ItemCategory { WEAPON, ARMOR, CONSUMABLE, MISC };
	
	public string id;
	public string name;
	public ItemCategory category;
	public Inventory.EquipSlot slot;
	public bool hasGuiPrefab;
	
	/// <summary>
	/// The icon art is missing: a blank placeholder named after the item.
	/// </summary>
	public Texture getGuiIconTexture() {
		Texture icon = new Texture();
		icon.name = id;
		return icon;
	}
}
