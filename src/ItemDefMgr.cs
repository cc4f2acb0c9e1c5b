using System;
using System.Collections.Generic;

/// <summary>
/// The item definitions, one a line of StreamingAssets/items.txt: id;name;category;slot;has GUI prefab (1 or 0).
/// </summary>
public class ItemDefMgr
{
	protected static Dictionary<string, ItemDef> defs;
	
	public static ItemDef getItemDef(string id) {
		if (defs == null) defs = Util.readDataFile("items.txt", f => {
			ItemDef def = new ItemDef();
			def.id = f[0];
			def.name = f[1];
			def.category = Enum.Parse<ItemDef.ItemCategory>(f[2]);
			def.slot = Enum.Parse<Inventory.EquipSlot>(f[3]);
			def.hasGuiPrefab = f[4] == "1";
			return def;
		});
		return defs.GetValueOrDefault(id);
	}
}
