/*
 * Persistent container whose Inventory is created at init level TWO. The inventory is filled
 * either from its saved data table or, on a first visit, from the gold and items generated by the
 * LootDef named by lootId. Activation checks the unlock conditions, the key lock and a half-second
 * repeat guard, then hands the inventory to the shared loot window and pauses the game. Saving
 * writes the inventory back into the same data table, so the saved branch of updateContents
 * rebuilds what the player left.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using KeyTool;

/// <summary>
/// Loot chest.
/// </summary>
public class LootChest : GameBehaviourPersistent
{
	/// <summary>
	/// The loot identifier.
	/// </summary>
	public string lootId = "Empty";
	/// <summary>
	/// The unlock conditions.
	/// </summary>
	public ConditionDef[] unlockConditions;
	/// <summary>
	/// The items taken are stolen.
	/// </summary>
	public bool itemsTakenAreStolen;
	
	protected ConditionalDataDef condDataDef;
	/// <summary>
	/// The time last activate.
	/// </summary>
	protected float timeLastActivate = 0;
	
	protected Inventory inventory;
	
	// Initialize
	void Awake()
	{
		ID = generateID();
		GameMgr.registerGameBehaviour(this);
		
		// conditions///////////////////////////////////////////////////
		condDataDef = new ConditionalDataDef();
		// Null slots in the unlock condition array are skipped, so a partly filled array simply
		// yields fewer conditions.
		for (int i=0; i<unlockConditions.Length; i++) {
			if (unlockConditions[i] == null) continue;
			condDataDef.addCondition(unlockConditions[i]);
		}
	}
	public override void onGameInit(GameBehaviour.InitLevel level) {
		if (level == GameBehaviour.InitLevel.TWO) {
			inventory = gameObject.AddComponent<Inventory>();
			updateContents();
		}
	}
	
	/// <summary>
	/// Each stack is expanded into single additions: an instance with currentQuantity 3 calls
	/// addItemInstance three times, and each new instance copies the source's enchantments.
	/// </summary>
	public void addContents(List<ItemInstance> listItems) {
		foreach (ItemInstance iinst in listItems) {
			for (int i=0; i<iinst.currentQuantity; i++) {
				ItemInstance dest_iinst = inventory.addItemInstance(iinst.def);
				dest_iinst.cloneEnchantments(iinst);
			}
		}
	}
	
	/// <summary>
	/// Gold is moved first and the chest's gold is set to zero. Every listed item is then removed
	/// from the chest, but only items with a GUI prefab are added to the destination.
	/// </summary>
	public void transferContents(Inventory inventoryDest) {
		inventoryDest.modifyGold(inventory.getGold());
		inventory.setGold(0);
		
		List<ItemInstance> listItems = inventory.getAllItems();
		foreach (ItemInstance iinst in listItems) {
			if (iinst.hasGuiPrefab()) {
				// give to player
				for (int i=0; i<iinst.currentQuantity; i++) {
					ItemInstance dest_iinst = inventoryDest.addItemInstance(iinst.def);
					dest_iinst.cloneEnchantments(iinst);
				}
			}
			
			// remove from loot bag
			inventory.removeItemInstance(iinst);
		}
	}
	
	protected void updateContents() {
		if (hasDataTable()) {
			DataTable data = getDataTable();
			inventory.loadData(data);
		} else {
			LootDef lootDef = LootDefMgr.getLootDef(lootId);
			if (lootDef != null) {
				// generate new loot
				inventory.setGold(lootDef.generateGold());
				List<string> listIds = lootDef.generateLootItemDefs();
				foreach (string itemDefId in listIds) {
					ItemDef itemDef = ItemDefMgr.getItemDef(itemDefId);
					inventory.addItemInstance(itemDef);
				}
			}
		}
	}
	
	public override void onGameSave() {
		DataTable data = getDataTable();
		if (data == null) {
			LogMgr.log(MyGameMgr.LOG_DATA, "*****Chest has no ID assignged!");
			return;
		}
		inventory.saveData(data);
	}
	
	/// <summary>
	/// Show this loot chest's inventory
	/// </summary>
	public void onActivate() {
		if (!condDataDef.isConditionsMet()) {
			MyGameMgr.getInstance().showMessage("This container is sealed.");
			return;
		}
		
		if (!KeyLock.tryActivate(gameObject)) return;
		// Activations within 0.5 seconds of the last accepted one are ignored, and the timestamp
		// only updates once every check has passed.
		if ((Time.time - timeLastActivate) < 0.5f) return;
		
		print ("activate loot container: "+gameObject.name);
		timeLastActivate = Time.time;
		
		// play sound
		if (GetComponent<AudioSource>() != null)
			GetComponent<AudioSource>().Play();
		
		showInventory();
	}
	
	protected void showInventory() {
		// loot chest inventory
		GuiInventoryLoot.instanceLoot.setInventory(inventory);
		GuiInventoryLoot.instanceLoot.configure(gameObject.name, null, itemsTakenAreStolen);
		MyGameMgr.getInstance().pauseGame();
		SimpleGUI.instance.showOnlyElementsWithTag(MyGameMgr.TAG_GUI_LOOT);
	}
}
