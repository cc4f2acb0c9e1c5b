using UnityEngine;

/// <summary>
/// Loot config.
/// </summary>
public class LootConfig : MonoBehaviour
{
	/// <summary>
	/// The loot warrior.
	/// </summary>
	public string lootWarrior;
	/// <summary>
	/// The loot rogue.
	/// </summary>
	public string lootRogue;
	/// <summary>
	/// The loot ranger.
	/// </summary>
	public string lootRanger;
	/// <summary>
	/// The loot mage.
	/// </summary>
	public string lootMage;
	
	void Awake() {
		// Needs GameMgr and a LootChestAuto on the same object; without either nothing changes.
		if (GameMgr.instance == null) return;
	
		LootChestAuto lc = GetComponent<LootChestAuto>();
		if (lc == null) return;
		
		// A class id that matches none of the four keeps the lootId already set on the chest.
		if (PlayerInterface.instance.currentActor.classId == "Warrior") {
			lc.lootId = lootWarrior;
		} else if (PlayerInterface.instance.currentActor.classId == "Rogue") {
			lc.lootId = lootRogue;
		} else if (PlayerInterface.instance.currentActor.classId == "Ranger") {
			lc.lootId = lootRanger;
		} else if (PlayerInterface.instance.currentActor.classId == "Mage") {
			lc.lootId = lootMage;
		}
	}
	
	void Start() {
		
	}
}
