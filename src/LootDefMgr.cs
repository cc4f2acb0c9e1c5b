using System.Collections.Generic;

/// <summary>
/// The loot tables, one a line of StreamingAssets/loot.txt: id;gold min;gold max;item:chance,item:chance...
/// </summary>
public class LootDefMgr
{
	protected static Dictionary<string, LootDef> defs;
	
	public static LootDef getLootDef(string id) {
		if (defs == null) {
			defs = new Dictionary<string, LootDef>();
			foreach (string[] f in Util.readDataFile("loot.txt")) {
				LootDef def = new LootDef();
				def.goldMin = int.Parse(f[1]);
				def.goldMax = int.Parse(f[2]);
				foreach (string entry in f[3].Split(',')) {
					string[] e = entry.Split(':');
					def.itemIds.Add(e[0]);
					def.chances.Add(float.Parse(e[1], System.Globalization.CultureInfo.InvariantCulture));
				}
				defs[f[0]] = def;
			}
		}
		LootDef lootDef;
		defs.TryGetValue(id, out lootDef);
		return lootDef;
	}
}
