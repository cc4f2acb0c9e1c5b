using UnityEngine;

public class GuiInventoryLoot : GuiInventory
{
	public static GuiInventoryLoot instanceLoot;
	public SimpleGUIElement labelTitle;
	protected bool itemsStolen;
	
	void Awake() {
		instanceLoot = this;
	}
	
	public void configure(string title, string second, bool itemsStolen) {
		labelTitle.setLabelText(title);
		this.itemsStolen = itemsStolen;
	}
	
	public override void onEvent(SimpleGUIElement elem) {
		if (elem.elemData1 == "ConfirmLootWorld") {
			((LootWorld)elem.getDataObject()).takeItem();
		} else if (elem.elemData1 == "Take" && currentSelection != null) {
			ItemInstance item = (ItemInstance)currentSelection.getDataObject();
			inventoryToDisplay.removeItemInstance(item);
			ItemInstance taken = PlayerInterface.instance.currentActor.inventory.addItemInstance(item.def);
			taken.currentQuantity = item.currentQuantity;
			taken.cloneEnchantments(item);
			taken.isStolen = itemsStolen;
			currentSelection = null;
			refreshContents();
		} else if (elem.elemData1 == "Close") {
			myContainer.hide(false);
			Time.timeScale = 1;
		}
	}
}
