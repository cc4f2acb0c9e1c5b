/*
 * Displays a shop inventory on a trade screen and lets the player buy the selected item after a
 * confirmation dialog. refreshContents fills the item grid from the filtered and sorted inventory.
 * onSelect shows the item's details and two reusable action buttons. The command strings stored in
 * each button's elemData1 come back through onEvent, and a confirmed purchase adds a new instance
 * of the selected item's definition to the current actor's inventory.
 */
using System.Collections;
using UnityEngine;

public class GuiInventoryTradeSpecial : GuiInventory
{
    public Inventory shopInventory;

    public override void onInit()
    {
        setInventory(shopInventory);
    }

    /// <summary>
    /// These buttons are reused for every selection; the configure methods overwrite their command
    /// and label each time.
    /// </summary>
    public SimpleGUIElement btnAction;
    public SimpleGUIElement btnAction2;


    protected override void onSelect()
    {
        print("selection changed");
        PlayerInterface.instance.actionWheel.hide(true);
        filterContainer.show(true);

        // With nothing selected, the info panel is hidden and the buttons are not rebuilt.
        if (currentSelection == null)
        {
            hideItemInfo();
            return;
        }

        // The children are cleared first, so the Contains checks in the configure methods add both
        // buttons again.
        actionContainer.clearChildren(true, SimpleGUI.instance.transform);

        ItemInstance itemInst = (ItemInstance)currentSelection.getDataObject();

        showItemSummary(itemInst);
    }

    public void showItemSummary(ItemInstance item )
    {
        showItemInfo(item);
        playSelectSound();

        print("showItemSummary item ID: " + item.def.id);

        configureActionButton("PurchaseItem", "Buy");
        configureActionButton2("Link", "LINK");
        

        actionContainer.show(false);
        actionContainer.layout();
        // Places the action buttons just below the lowest element of the item info panel, keeping
        // their current left edge.
        actionContainer.setPositionScreenAbsolute(new Vector2(actionContainer.r.left, ItemInfoPanel.instance.getBottomElement().r.bottom));
    }

    protected void configureActionButton(string cmd, string txt)
    {
        btnAction.elemData1 = cmd;
        btnAction.setLabelText(txt);
        // The button is only added when absent, so it never appears twice in the container.
        if (!actionContainer.getChildren().Contains(btnAction))
        {

            actionContainer.addChildElement(btnAction);
        }
    }

    protected void configureActionButton2(string cmd, string txt)
    {
        btnAction2.elemData1 = cmd;
        btnAction2.setLabelText(txt);
        if (!actionContainer.getChildren().Contains(btnAction2))
        {

            actionContainer.addChildElement(btnAction2);
        }
    }

 

    protected override void onSetFilterCategory(int cat, bool filterIsSlot)
    {
    }


    public override void onEvent(SimpleGUIElement elem)
    {
        if (elem.elemData1 == "PurchaseItem")
        {
                  ItemInstance itemInst = (ItemInstance)currentSelection.getDataObject();

            if (itemInst != null)
            {
                // Passing this makes the dialog report "PurchaseItemConfirm" or "PurchaseCancel"
                // back to this onEvent.
                GuiConfirmDialog.instance.showConfirmDialog(this, false, "Purchase this item?", null, "PurchaseItemConfirm", "PurchaseCancel", 1.0f);
        }
        }
     else   if (elem.elemData1 == "PurchaseItemConfirm" )
        {
            ItemInstance itemInst = (ItemInstance)currentSelection.getDataObject();

            // A fresh instance is created from the definition; the shop's own instance is left in
            // place.
            PlayerInterface.instance.currentActor.inventory.addItemInstance(itemInst.def);
        }
     else   if (elem.elemData1 == "PurchaseCancel")
        {
        // Cancelling re-runs onSelect to rebuild the info panel and buttons for the still-current
        // selection.
        onSelect();
        }
    }

    public override void preShowContents(SimpleGUIContainer container)
    {
        Debug.Log("preShowContents: Equip");
        configFilterTarget();
        // A category of -1 means no filter, so every time the screen opens it starts on all items.
        setFilterCategory(-1);
        refreshContents();
    }

    public override void postShowContents(SimpleGUIContainer container)
    {
        StartCoroutine(doShowFilter());
    }

    IEnumerator doShowFilter()
    {
        // Waits one frame before showing the filter bar and refreshing armor.
        yield return null;

        if (filterContainer != null)
        {
            filterContainer.show(false);
            updateActiveFilterElement();
        }
        refreshPlayerArmor();
    }
    public override void preHideContents(SimpleGUIContainer container)
    {
        Debug.Log("preHideContents: Equip");
        if (currentSelection != null)
        {
            currentSelection.stopAnimation();
            currentSelection = null;
        }
    }

    public override void refreshContents()
    {
        myContainer.clearSelection();
        reset();

        refreshGold();

        if (filterContainer != null)
        {
            filterContainer.show(false);
            updateActiveFilterElement();
        }

        System.Collections.Generic.List<ItemInstance> itemsFiltered = null;

        // A negative category lists everything; otherwise filterIsSlot decides whether the int is
        // cast to an equip slot or to an item category.
        if (filterCategory < 0)
        {
            itemsFiltered = inventoryToDisplay.getAllItems();
        }
        else
        {
            if (filterIsSlot)
            {
                itemsFiltered = inventoryToDisplay.getItemsBySlot((Inventory.EquipSlot)filterCategory);
            }
            else
            {
                itemsFiltered = inventoryToDisplay.getItemsByCategory((ItemDef.ItemCategory)filterCategory);
            }
        }




        Util.InsertionSort<ItemInstance>(itemsFiltered, CompareItems);

        int ct = 0;

        foreach (ItemInstance itemInst in itemsFiltered)
        {
            // Items without a GUI prefab are skipped and ct is not advanced, so the shown items
            // get orders with no gaps. For example, items A, B (no prefab) and C get orders 0 and
            // 1.
            if (itemInst.hasGuiPrefab())
            {

                SimpleGUIElement quad = getNextQuad();
                quad.containerOrder = ct;
                quad.useAutoLayout = true;
                quad.stopAnimation();
                setItemInfo(quad, itemInst);
                ct++;
            }


        }


        myContainer.layout();

        onRefreshContents();
    }

    public override void onRefreshContents()
    {
    }

    /// <summary>
    /// Flashes the mesh between white and red for up to one second of real time, stopping early if
    /// the element is disabled.
    /// </summary>
    protected IEnumerator doFlash(SimpleGUIMesh elemFlash)
    {
        print("***********running doFlash");
        float duration = 1.0f;
        bool done = false;
        float elapsed = 0.0f;
        while (!done)
        {
            elapsed += SimpleGUI.instance.timeDeltaReal;
            if (elemFlash.isEnabled == false)
            {
                done = true;
            }
            else if (elapsed > duration)
            {
                done = true;
            }
            else
            {
                // PingPong with length 1 sweeps the blend from 0 to 1 and back every two seconds.
                Color c = Color.Lerp(Color.white, Color.red, Mathf.PingPong(Time.realtimeSinceStartup, 1.0f));
                elemFlash.setColor(c);
                 elemFlash.updateColors();
                
            }
            yield return null;
            // The color is reset to white after each frame, so the mesh is left white when the
            // loop ends.
            elemFlash.setColor(Color.white);
            elemFlash.updateColors();
        }
    }
}
