using System.Collections.Generic;

/// <summary>
/// A loot table: gold between goldMin and goldMax, and each item with its chance from 0 to 1.
/// </summary>
public class LootDef
{
	protected static System.Random random = new System.Random();
	
	public int goldMin;
	public int goldMax;
	public List<string> itemIds = new List<string>();
	public List<float> chances = new List<float>();
	
	public int generateGold() {
		return random.Next(goldMin, goldMax+1);
	}
	
	public List<string> generateLootItemDefs() {
		List<string> ids = new List<string>();
		for (int i=0; i<itemIds.Count; i++) {
			if (random.NextDouble() < chances[i]) ids.Add(itemIds[i]);
		}
		return ids;
	}
}
