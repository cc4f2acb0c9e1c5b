using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The loot tables, one a line of StreamingAssets/loot.txt: id;gold min;gold max;item:chance in percent,...
/// </summary>
public class LootDefMgr
{
	protected static Dictionary<string, LootDef> defs;
	
	public static LootDef getLootDef(string id) {
		if (defs == null) defs = Util.readDataFile("loot.txt", f => {
			LootDef def = new LootDef();
			def.goldMin = int.Parse(f[1]);
			def.goldMax = int.Parse(f[2]);
			foreach (string[] e in f[3].Split(',').Select(entry => entry.Split(':'))) {
				def.itemIds.Add(e[0]);
				def.chances.Add(int.Parse(e[1]) / 100f);
			}
			return def;
		});
		return defs.GetValueOrDefault(id);
	}
}
