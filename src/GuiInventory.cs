using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A screen listing an inventory's items as quads in myContainer, with item details, action and
/// filter containers, gold and armor.
/// </summary>
public class GuiInventory : MonoBehaviour
{
	public Inventory inventoryToDisplay;
	public SimpleGUIElement currentSelection;
	public SimpleGUIContainer myContainer;
	public SimpleGUIContainer actionContainer;
	public SimpleGUIContainer filterContainer;
	public SimpleGUIElement activeFilterElement;
	public SimpleGUIElement labelGold;
	public SimpleGUIElement labelArmor;
	public AudioClip clipSelect;
	// The category or, when filterIsSlot, the slot listed; -1 lists all.
	public int filterCategory = -1;
	public bool filterIsSlot;
	
	protected List<SimpleGUIElement> quads = new List<SimpleGUIElement>();
	protected int quadIndex;
	
	void Start() {
		onInit();
	}
	
	public virtual void onInit() {}
	public virtual void onEvent(SimpleGUIElement elem) {}
	public virtual void preShowContents(SimpleGUIContainer container) { refreshContents(); }
	public virtual void postShowContents(SimpleGUIContainer container) {}
	public virtual void preHideContents(SimpleGUIContainer container) {}
	public virtual void onRefreshContents() {}
	protected virtual void onSetFilterCategory(int cat, bool filterIsSlot) {}
	
	public void setInventory(Inventory inv) {
		inventoryToDisplay = inv;
	}
	
	// A click: a quad of the list becomes the selection, any other element is an event.
	public void onClick(SimpleGUIElement elem) {
		if (myContainer.getChildren().Contains(elem)) {
			currentSelection = elem;
			elem.isAnimating = true;
			onSelect();
		} else {
			onEvent(elem);
		}
	}
	
	protected virtual void onSelect() {
		if (currentSelection != null) showItemInfo((ItemInstance)currentSelection.getDataObject());
	}
	
	public void showItemInfo(ItemInstance item) { ItemInfoPanel.instance.showItem(item); }
	public void hideItemInfo() { ItemInfoPanel.instance.hideItem(); }
	protected void playSelectSound() { SoundPoolMgr.instance.playClip(gameObject, clipSelect); }
	
	public void setFilterCategory(int cat) {
		filterCategory = cat;
		onSetFilterCategory(cat, filterIsSlot);
	}
	
	// The filter buttons send their clicks to this screen.
	protected void configFilterTarget() {
		if (filterContainer == null) return;
		foreach (SimpleGUIElement elem in filterContainer.getChildren()) elem.screen = this;
	}
	
	// The filter button whose elemData1 is the filter category becomes the active one.
	protected void updateActiveFilterElement() {
		activeFilterElement = filterContainer.getChildren().Find(e => e.elemData1 == filterCategory.ToString());
	}
	
	public virtual void refreshContents() {
		reset();
		List<ItemInstance> items = inventoryToDisplay.getAllItems();
		for (int i=0; i<items.Count; i++) {
			SimpleGUIElement quad = getNextQuad();
			quad.containerOrder = i;
			quad.useAutoLayout = true;
			setItemInfo(quad, items[i]);
		}
		myContainer.layout();
		onRefreshContents();
	}
	
	protected void reset() {
		quadIndex = 0;
		myContainer.clearChildren(false, transform);
	}
	
	protected SimpleGUIElement getNextQuad() {
		if (quadIndex == quads.Count) {
			SimpleGUIElement newQuad = new GameObject("quad").AddComponent<SimpleGUIElement>();
			newQuad.screen = this;
			quads.Add(newQuad);
		}
		SimpleGUIElement quad = quads[quadIndex++];
		myContainer.addChildElement(quad);
		quad.show(false);
		return quad;
	}
	
	protected void setItemInfo(SimpleGUIElement quad, ItemInstance item) {
		quad.setLabelText(item.def.name);
		quad.setDataObject(item);
	}
	
	protected int CompareItems(ItemInstance a, ItemInstance b) {
		return string.CompareOrdinal(a.def.name, b.def.name);
	}
	
	protected void refreshGold() {
		labelGold.setLabelText(PlayerInterface.instance.currentActor.inventory.getGold().ToString());
	}
	
	protected void refreshPlayerArmor() {
		labelArmor.setLabelText(PlayerInterface.instance.currentActor.armor.ToString());
	}
}
