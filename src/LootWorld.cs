/*
 * Single pickup item placed in the scene. It gets an ID and is registered for saving only when
 * itemId resolves through ItemDefMgr. At init level THREE it reads its looted flag and hides
 * itself if the item was already taken or its conditions are not met. Activation either takes the
 * item at once or, when flagged as stealing, opens a confirm dialog first. Taking adds one
 * instance to the current actor's inventory, marks it stolen when stealing, and hides the object.
 * onGameSave stores the looted flag so the hidden state survives reloads.
 */
using UnityEngine;
using KeyTool;

public class LootWorld : GameBehaviourPersistent
{
// VARIABLES ===========================================================================
	public string itemId = string.Empty;
	public bool resetOnSceneChange = false;
	public bool isStealing;
	public ConditionDef[] activeConditions;
	protected ConditionalDataDef condDataDef;
	
	public static string PROP_IS_LOOTED = "isLooted";
	protected bool isLooted = false;
	
// INITIALIZATION ======================================================================
	void Awake()
	{
		if (GameMgr.instance == null) return;
	
		if (GetComponent<Rigidbody>() != null && !GetComponent<Rigidbody>().isKinematic) 
			GetComponent<Rigidbody>().Sleep(); // stop spinning or whatever, we don't need it.
		
		// An unknown itemId stops Awake here, before the object gets an ID, is registered or
		// builds its condition set.
		if (ItemDefMgr.getItemDef(itemId) == null) {
			Debug.LogError ("Invalid loot world item id: "+itemId);
			return;
		}
		
		ID = generateID();
		GameMgr.registerGameBehaviour(this);
		
		gameObject.name = ItemDefMgr.getItemDef(itemId).name;
		
		// conditions///////////////////////////////////////////////////
		condDataDef = new ConditionalDataDef();
		for (int i=0; i<activeConditions.Length; i++) {
			if (activeConditions[i] == null) continue;
			condDataDef.addCondition(activeConditions[i]);
		}
	}
	
// MANAGE STATE ========================================================================
	public override void onGameInit(GameBehaviour.InitLevel level) {
		if (level == GameBehaviour.InitLevel.THREE) {
			restoreState();
		}
	}
	
	protected void restoreState() {
		DataTable data = getDataTable();
		isLooted = data.getBool(PROP_IS_LOOTED);
		
		// loot state
		if (isLooted) {
			GameUtil.setActiveState(gameObject, false);
			return;
		}
		
		// conditions state
		if (!condDataDef.isConditionsMet()) {
			GameUtil.setActiveState(gameObject, false);
		}
	}
	
	public override void onSceneChange() {
		// erase history
		if (resetOnSceneChange) {
			// Marking the table non-persistent and clearing it drops the looted flag, so the item
			// can appear again.
			DataTable data = getDataTable();
			data.persistent = false;
			data.clear();
		}
	}
	
// SAVE LOAD ===========================================================================	
	public override void onGameSave() {
		DataTable data = getDataTable();
		data.setBool(PROP_IS_LOOTED, isLooted);
	}
	
// INTERACT ============================================================================
	public void onActivate() {
		if (isLooted) return;
		if (!condDataDef.isConditionsMet()) return;
		
		string dialogText = string.Empty;
		bool promptConfirm = false;
		
		if (isStealing) {
			promptConfirm = true;
			dialogText = "Steal this item?";
		}
		
		if (promptConfirm) {
			GuiConfirmDialog.instance.showConfirmDialog(GuiInventoryLoot.instanceLoot, false, dialogText, this,
				"ConfirmLootWorld", "Cancel", 1.0f);
		} else {
			takeItem();
		}
	}
	
	public void takeItem() {
		// Once the item has been taken, further calls add nothing to the inventory.
		if (isLooted) return;
		
		if (GetComponent<AudioSource>() != null) {
			GetComponent<AudioSource>().Play();
		} else {
			// Without its own AudioSource, the object plays the shared take clip through the sound
			// pool.
			SoundPoolMgr.instance.playClip(gameObject, MyGameMgr.getInstance().clipTake);
		}
		
		// take
		ItemInstance iinst = PlayerInterface.instance.currentActor.inventory.addItemInstance(ItemDefMgr.getItemDef(itemId));
		iinst.isStolen = isStealing;
		ItemDef itemDef = ItemDefMgr.getItemDef(itemId);
		GameEventLog.instance.onGameEvent(itemDef.name, itemDef.getGuiIconTexture());
		
		isLooted = true;
		GameUtil.setActiveState(gameObject, false);
		
		// issue fine for theft
		if (isStealing) {
			GameActor victim = null;
			if (victim != null &&
				!PlayerInterface.instance.currentActor.isEnemy(victim)) {
				MyGameMgr.getInstance().showMessage ("You were caught!");
			}
		}
	}
}
