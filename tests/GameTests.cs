/*
 * Plays the game's "Dungeon" scene through xUnit tests and checks the results: moving objects,
 * chests and world loot, the shop screen, light modes and map regions. The constructor runs before
 * each test. It reloads the level, clears the static GameMgr registries, sets the clock to zero
 * and rebuilds the scene, so state left by one test does not reach the next. Tests drive the scene
 * through helpers imported from Program and assert on inventory names, GUI visibility,
 * Time.timeScale and log entries. Parallel runs are turned off because every test changes the same
 * static state.
 */
using System.Collections.Generic;
using System.Linq;
using KeyTool;
using UnityEngine;
using Xunit;
using static Program;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays in the example's scene, new for it, as a new play session.
public class GameTests
{
	/// <summary>
	/// These are getters rather than stored fields, so each access reads the current player
	/// inventory, loot container and dialog instance.
	/// </summary>
	Inventory playerInv { get { return player.inventory; } }
	SimpleGUIContainer lootScreen { get { return loot.myContainer; } }
	GuiConfirmDialog dialog { get { return GuiConfirmDialog.instance; } }
	
	/// <summary>
	/// The static registries and the clock are reset before buildScene, so objects built for this
	/// test start from empty tables at time zero.
	/// </summary>
	public GameTests() {
		Application.LoadLevel("Dungeon");
		GameMgr.behaviours.Clear();
		GameMgr.dataTables.Clear();
		Time.time = Time.realtimeSinceStartup = 0;
		Time.timeScale = 1;
		buildScene();
	}
	
	static ItemDef def(string id) { return ItemDefMgr.getItemDef(id); }
	
	/// <summary>
	/// The set callback runs before SetActive(true), so fields such as lootId or conditions are
	/// already assigned when the object is switched on.
	/// </summary>
	static T spawn<T>(System.Action<T> set) where T : Component, new() {
		GameObject go = obj(typeof(T).Name, 1, 1);
		T c = go.AddComponent<T>();
		set(c);
		go.SetActive(true);
		return c;
	}
	
// MOVING OBJECT =======================================================================
	[Fact]
	public void movingObjectTravelsWaitsWrapsAndIsRestoredAfterASceneChange() {
		Transform t = mover.transform;
		run(3.1f);
		// After 3.1 seconds the object has reached x = 4 and turned 90 degrees about y.
		Assert.Equal("(4.0, 0.0, 0.0) (0.0, 90.0, 0.0)", t.position + " " + t.rotation.eulerAngles);
		run(0.5f);
		// Half a second later it has not moved, which is the wait at that point.
		Assert.Equal("(4.0, 0.0, 0.0)", t.position.ToString());
		run(1);
		Vector3 left = t.position;
		visitTown();
		// The transform is fetched again after the scene change, and the object must be within
		// 0.01 of where it was left, shifted 0.1 along z.
		t = mover.transform;
		Assert.True(Vector3.Distance(t.position, left + new Vector3(0, 0, 0.1f)) < 0.01f);
		run(5.5f);
		// After 5.5 more seconds it is back near the origin, within 0.05.
		Assert.True(Vector3.Distance(t.position, Vector3.zero) < 0.05f);
	}
	
// LOOT ================================================================================
	[Fact]
	public void chestRollsOpensAfterHalfASecondGivesAnItemAndKeepsItsContents() {
		chest.itemsTakenAreStolen = true;
		run(0.3f);
		activate(chest);
		// At 0.3 seconds the chest does not open yet; after another 0.3 seconds it does.
		Assert.False(lootScreen.isVisible);
		run(0.3f);
		Inventory contents = chest.GetComponent<Inventory>();
		int gold = contents.getGold();
		Assert.InRange(gold, 20, 40);
		activate(chest);
		// While the loot screen is shown, Time.timeScale is 0, and closing it puts it back to 1.
		Assert.Equal("Ruby, Healing Potion, Old Rune True0", names(contents) + " " + lootScreen.isVisible + Time.timeScale);
		click(lootScreen.getChildren()[0]);
		click(elem<SimpleGUIElement>("Take", loot));
		click(elem<SimpleGUIElement>("Close", loot));
		Assert.Equal("Ruby (stolen) False1", names(playerInv) + " " + lootScreen.isVisible + Time.timeScale);
		activate(chest);
		Assert.False(lootScreen.isVisible);
		contents.getAllItems()[0].currentQuantity = 2;
		contents.getAllItems()[1].isStolen = true;
		visitTown();
		contents = chest.GetComponent<Inventory>();
		// Both sides join as strings, so with 25 gold the expected text ends in "252": the gold
		// followed by the quantity 2 set above.
		Assert.Equal("Healing Potion, Old Rune (stolen) " + gold + 2, names(contents) + " " + contents.getGold() + contents.getAllItems()[0].currentQuantity);
	}
	
	[Fact]
	public void lootConfigGivesTheLootOfThePlayersClass() {
		System.Action<LootChestAuto> config = c => {
			c.lootId = "ChestCommon";
			// A LootConfig with lootMage replaces lootId only when the player's class is Mage; a
			// Bard keeps "ChestCommon".
			c.gameObject.AddComponent<LootConfig>().lootMage = "ChestMage";
		};
		player.classId = "Mage";
		Assert.Equal("ChestMage", spawn(config).lootId);
		player.classId = "Bard";
		Assert.Equal("ChestCommon", spawn(config).lootId);
	}
	
	[Fact]
	public void transferGivesGoldAndGuiItemsAndAddContentsCopiesEachUnit() {
		run(0.1f);
		Inventory contents = chest.GetComponent<Inventory>();
		int gold = contents.getGold();
		chest.transferContents(playerInv);
		// The transfer moves the Ruby, the Healing Potion and all the gold to the player, leaving
		// the chest with no items and 0 gold.
		Assert.Equal("Ruby, Healing Potion " + gold, names(playerInv) + " " + playerInv.getGold());
		Assert.Equal(" 0", names(contents) + " " + contents.getGold());
		ItemInstance stack = new ItemInstance(def("sword"));
		stack.currentQuantity = 3;
		stack.enchantments.Add("fire");
		chest.addContents(new List<ItemInstance> { stack });
		// A stack of 3 swords added through addContents becomes 3 entries of quantity 1, and each
		// one keeps the "fire" enchantment.
		Assert.Equal(3, contents.getAllItems().Count(i => i.currentQuantity == 1 && i.enchantments.Single() == "fire"));
	}
	
	[Fact]
	public void sealedChestSaysSoOnEveryPressAndLockedChestNeedsTheKey() {
		// The sealed chest's condition reads the looted property of the potion. Taking the potion
		// and saving is what lets the chest open afterwards.
		LootChest sealedChest = spawn<LootChest>(c => c.unlockConditions = new[] { null, new ConditionDef { dataId = potion.ID, property = LootWorld.PROP_IS_LOOTED } });
		LootChest locked = spawn<LootChest>(c => c.gameObject.AddComponent<KeyLock>().keyItemId = "key");
		run(0.6f);
		activate(sealedChest);
		activate(sealedChest);
		// The sealed message is logged on every press, so two presses give two entries.
		Assert.Equal(2, GameEventLog.instance.entries.Count(e => e.Key == "This container is sealed."));
		activate(potion);
		GameMgr.instance.saveGame();
		activate(sealedChest);
		Assert.True(lootScreen.isVisible);
		lootScreen.hide(false);
		activate(locked);
		// Without the key, the last log entry is the locked message and the screen stays hidden.
		// Adding the key to the player's inventory opens it.
		Assert.Equal("It is locked. False", GameEventLog.instance.entries.Last().Key + " " + lootScreen.isVisible);
		playerInv.addItemInstance(def("key"));
		activate(locked);
		Assert.True(lootScreen.isVisible);
	}
	
	[Fact]
	public void worldItemsAreTakenStolenOnConfirmAndRestored() {
		run(0.1f);
		activate(potion);
		// Each log entry pairs a message key with a Value; here the Value's name is "potion".
		Assert.Equal("Healing Potion potion", names(playerInv) + " " + GameEventLog.instance.entries.Last().Value.name);
		// The potion's AudioSource keeps playing even though its object is now inactive.
		Assert.True(potion.GetComponent<AudioSource>().isPlaying && !potion.gameObject.activeSelf);
		activate(gem);
		Assert.Equal("Steal this item?", dialog.labelQuestion.labelText);
		click(dialog.btnCancel);
		// Cancelling hides the dialog and leaves the gem in the world; confirming takes it as
		// stolen.
		Assert.True(!dialog.isVisible && gem.gameObject.activeSelf);
		activate(gem);
		click(dialog.btnConfirm);
		Assert.Equal("Healing Potion, Ruby (stolen)", names(playerInv));
		Assert.Equal(MyGameMgr.getInstance().clipTake, SoundPoolMgr.instance.GetComponent<AudioSource>().clip);
		visitTown();
		// After the scene change the taken potion stays inactive, while the stolen gem is active
		// again.
		Assert.True(!potion.gameObject.activeSelf && gem.gameObject.activeSelf);
	}
	
	[Fact]
	public void unknownIdsAndUnmetConditions() {
		LootWorld hidden = spawn<LootWorld>(w => { w.itemId = "gem"; w.activeConditions = new[] { new ConditionDef { dataId = "none", property = "x" } }; });
		LootWorld unknown = spawn<LootWorld>(w => w.itemId = "nope");
		LootChest empty = spawn<LootChest>(c => c.lootId = "nope");
		run(0.1f);
		// An unmet condition deactivates the item. An unknown item id leaves ID null and the item
		// out of GameMgr.behaviours.
		Assert.True(!hidden.gameObject.activeSelf && unknown.ID == null && !GameMgr.behaviours.Contains(unknown));
		// An unknown loot id gives an empty chest with 0 gold.
		Assert.Equal(" 0", names(empty.GetComponent<Inventory>()) + " " + empty.GetComponent<Inventory>().getGold());
	}
	
// SHOP ================================================================================
	[Fact]
	public void shopListsSelectsAndSellsThroughTheConfirmDialog() {
		run(0.1f);
		SimpleGUI.instance.showOnlyElementsWithTag("GuiShop");
		// Each row shows as its index followed by the item name. The armor label is checked only
		// after one more run.
		Assert.Equal("0 Healing Potion, 1 Iron Sword, 2 Oak Shield 0", listed() + " " + shop.labelGold.labelText);
		run(0.1f);
		Assert.Equal("12", shop.labelArmor.labelText);
		click(shop.myContainer.getChildren()[2]);
		click(shop.myContainer.getChildren()[1]);
		Assert.Equal("Iron Sword", ItemInfoPanel.instance.labelName.labelText);
		// After the selection moves from Oak Shield to Iron Sword, the action row holds exactly
		// the two action buttons. They sit directly under the info panel.
		Assert.Equal(new[] { shop.btnAction, shop.btnAction2 }, shop.actionContainer.getChildren());
		Assert.Equal(ItemInfoPanel.instance.getBottomElement().r.bottom, shop.btnAction.r.top);
		click(shop.btnAction);
		Assert.Equal("Purchase this item?", dialog.labelQuestion.labelText);
		click(dialog.btnConfirm);
		Assert.Equal("Iron Sword", names(playerInv));
		// After the purchase the player holds the sword and the shop inventory has 4 entries.
		Assert.Equal(4, shop.shopInventory.getAllItems().Count);
	}
	
	[Fact]
	public void cancelShowsTheItemAgainAndHidingClearsTheSelection() {
		run(0.1f);
		SimpleGUI.instance.showOnlyElementsWithTag("GuiShop");
		SimpleGUIElement quad = shop.myContainer.getChildren()[0];
		click(quad);
		click(shop.btnAction);
		// The action buttons are removed before the cancel, so the assertion below shows that
		// cancelling adds both of them again.
		shop.actionContainer.clearChildren(false, null);
		click(dialog.btnCancel);
		Assert.Equal(" 2", names(playerInv) + " " + shop.actionContainer.getChildren().Count);
		Assert.True(quad.isAnimating);
		shop.myContainer.hide(false);
		// Hiding the container stops the selected item's animation and clears currentSelection.
		Assert.True(!quad.isAnimating && shop.currentSelection == null);
	}
	
	[Fact]
	public void shopFiltersByCategoryAndSlot() {
		shop.shopInventory.addItemInstance(def("cap"));
		run(0.1f);
		shop.filterCategory = (int)ItemDef.ItemCategory.ARMOR;
		shop.refreshContents();
		Assert.Equal("0 Leather Cap, 1 Oak Shield", listed());
		shop.filterIsSlot = true;
		// With filterIsSlot set, filterCategory is read as an EquipSlot value, so HAND lists the
		// sword and the shield.
		shop.filterCategory = (int)Inventory.EquipSlot.HAND;
		shop.refreshContents();
		Assert.Equal("0 Iron Sword, 1 Oak Shield", listed());
	}
	
// LIGHTS AND MAP ======================================================================
	[Fact]
	public void lightModesSwitchTheOutdoorLightsMasksAndFog() {
		Light sun = lightMgr.outdoorLights[0], moon = lightMgr.outdoorLights[1], other = spawn<Light>(l => l.enabled = false);
		sun.cullingMask = 0;
		lightMgr.setLightMode(LightMgr.WorldLightMode.OUTDOOR);
		Assert.True(sun.enabled && moon.enabled && !other.enabled && RenderSettings.fog);
		// OUTDOOR replaces the sun's mask of 0 with only the activatable and world-physics layer
		// bits. The moon gets -1, which is every layer.
		Assert.Equal((1 << MyGameMgr.LAYER_ACTIVATABLE) | (1 << MyGameMgr.LAYER_WORLD_PHYSICS), sun.cullingMask);
		Assert.Equal(-1, moon.cullingMask);
		RenderSettings.fog = false;
		sun.cullingMask = -1;
		other.enabled = true;
		lightMgr.setLightMode(LightMgr.WorldLightMode.INDOOR);
		// INDOOR turns off both outdoor lights but leaves the other light, the fog setting and the
		// sun's mask as they were set.
		Assert.True(!sun.enabled && !moon.enabled && other.enabled && !RenderSettings.fog && sun.cullingMask == -1);
	}
	
	[Fact]
	public void cullLayerTakesOnlyALayerThatIsOnAndUnCullAddsIt() {
		Light light = spawn<Light>(l => l.cullingMask = 0b0100);
		LightMgr.cullLayer(light, 1);
		// 0b0100 has only bit 2 set. Culling layer 1, which is already off, changes nothing.
		// Culling 2 clears it to 0, and unculling 3 gives 0b1000.
		Assert.Equal(0b0100, light.cullingMask);
		LightMgr.cullLayer(light, 2);
		LightMgr.unCullLayer(light, 3);
		Assert.Equal(0b1000, light.cullingMask);
	}
	
	[Fact]
	public void mapRegionTracksThePlayerWhileEnabled() {
		run(0.1f);
		PlayerDataMgr data = PlayerDataMgr.instance;
		GuiMapLocalOverlay overlay = (GuiMapLocalOverlay)Object.FindObjectOfType(typeof(GuiMapLocalOverlay));
		region.gameObject.SendMessage("OnTriggerEnter", spawn<BoxCollider>(c => {}));
		// A collider that is not the player's leaves mapScene unset.
		Assert.Null(data.mapScene);
		region.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
		// The player's collider sets the scene to "Dungeon", the map texture to "Map_Dungeon" and
		// the group to "Cellar".
		Assert.Equal("Dungeon Map_Dungeon Cellar", data.mapScene + " " + overlay.mapTexture.name + " " + overlay.groupId);
		Assert.Same(region, overlay.currentRegion);
		Transform t = player.transform;
		Vector2 pos = new Vector2(0.75f, 0.75f);
		t.position = new Vector3(25, 0, 15);
		run(1);
		Assert.Equal(pos, data.mapPos);
		t.position = new Vector3(50, 0, 15);
		run(1);
		region.gameObject.SetActive(false);
		t.position = new Vector3(15, 0, 5);
		run(2);
		// While the region is inactive, moving to (15, 0, 5) does not change mapPos. Enabling the
		// region again updates it at once to (0.25, 0.25).
		Assert.Equal(pos, data.mapPos);
		region.gameObject.SetActive(true);
		Assert.Equal(new Vector2(0.25f, 0.25f), data.mapPos);
	}
}
