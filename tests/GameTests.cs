using System.Collections.Generic;
using System.Linq;
using KeyTool;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays in the example's scene, new for it, as a new play session.
public class GameTests
{
	Inventory playerInv { get { return Program.player.inventory; } }
	
	public GameTests() {
		Application.LoadLevel("Dungeon");
		GameMgr.behaviours.Clear();
		GameMgr.dataTables.Clear();
		Time.time = Time.realtimeSinceStartup = 0;
		Time.timeScale = 1;
		Program.buildScene();
	}
	
	static string[] ids(Inventory inv) { return inv.getAllItems().Select(i => i.def.id).ToArray(); }
	static void activate(Component c) { c.gameObject.SendMessage("onActivate"); }
	static string lastEvent() { return GameEventLog.instance.entries.Last().Key; }
	
	static T spawn<T>(string name, System.Action<T> set) where T : Component, new() {
		GameObject go = Program.obj(name, 1, 1);
		T c = go.AddComponent<T>();
		set(c);
		go.SetActive(true);
		return c;
	}
	
// MOVING OBJECT =======================================================================
	[Fact]
	public void movingObjectTravelsWaitsWrapsAndIsRestoredAfterASceneChange() {
		Transform t = Program.mover.transform;
		Program.run(3.1f);
		Assert.True(Vector3.Distance(t.position, new Vector3(4, 0, 0)) < 0.05f);
		Assert.Equal(90, t.rotation.eulerAngles.y, 1);
		Vector3 waiting = t.position;
		Program.run(0.5f);
		Assert.Equal(0, Vector3.Distance(t.position, waiting));
		Program.run(1);
		Vector3 left = t.position;
		Program.visitTown();
		t = Program.mover.transform;
		Assert.True(Vector3.Distance(t.position, left + new Vector3(0, 0, 0.1f)) < 0.01f);
		Program.run(5.5f);
		Assert.True(Vector3.Distance(t.position, Vector3.zero) < 0.05f);
	}
	
// LOOT ================================================================================
	[Fact]
	public void chestRollsOpensGivesAnItemAndKeepsItsContents() {
		Program.chest.itemsTakenAreStolen = true;
		Program.run(0.6f);
		Inventory contents = Program.chest.GetComponent<Inventory>();
		Assert.InRange(contents.getGold(), 20, 40);
		Assert.Equal(new[] { "gem", "potion", "rune" }, ids(contents));
		activate(Program.chest);
		Assert.True(Program.loot.myContainer.isVisible);
		Assert.Equal(0, Time.timeScale);
		Program.click(Program.loot.myContainer.getChildren()[0]);
		Program.click(Program.elem<SimpleGUIElement>("Take", Program.loot));
		Assert.Equal(new[] { "gem" }, ids(playerInv));
		Assert.True(playerInv.getAllItems()[0].isStolen);
		Program.click(Program.elem<SimpleGUIElement>("Close", Program.loot));
		Assert.False(Program.loot.myContainer.isVisible);
		Assert.Equal(1, Time.timeScale);
		int gold = contents.getGold();
		Program.visitTown();
		contents = Program.chest.GetComponent<Inventory>();
		Assert.Equal(new[] { "potion", "rune" }, ids(contents));
		Assert.Equal(gold, contents.getGold());
	}
	
	[Fact]
	public void lootConfigGivesTheLootOfThePlayersClass() {
		System.Action<LootChestAuto> config = c => {
			c.lootId = "ChestCommon";
			c.gameObject.AddComponent<LootConfig>().lootMage = "ChestMage";
		};
		Program.player.classId = "Mage";
		Assert.Equal("ChestMage", spawn("mage", config).lootId);
		Program.player.classId = "Bard";
		Assert.Equal("ChestCommon", spawn("bard", config).lootId);
	}
	
	[Fact]
	public void transferGivesGoldAndGuiItemsAndAddContentsCopiesEachUnit() {
		Program.run(0.1f);
		Inventory contents = Program.chest.GetComponent<Inventory>();
		int gold = contents.getGold();
		Program.chest.transferContents(playerInv);
		Assert.Equal(gold, playerInv.getGold());
		Assert.Equal(new[] { "gem", "potion" }, ids(playerInv));
		Assert.Empty(contents.getAllItems());
		Assert.Equal(0, contents.getGold());
		ItemInstance stack = new ItemInstance(ItemDefMgr.getItemDef("sword"));
		stack.currentQuantity = 3;
		stack.enchantments.Add("fire");
		Program.chest.addContents(new List<ItemInstance> { stack });
		Assert.Equal(3, contents.getAllItems().Count(i => i.currentQuantity == 1 && i.enchantments.SequenceEqual(stack.enchantments)));
	}
	
	[Fact]
	public void sealedChestSaysSoOnEveryPressAndLockedChestNeedsTheKey() {
		ConditionDef cond = new ConditionDef();
		cond.dataId = Program.potion.ID;
		cond.property = LootWorld.PROP_IS_LOOTED;
		LootChest sealedChest = spawn<LootChest>("sealed", c => c.unlockConditions = new[] { null, cond });
		LootChest locked = spawn<LootChest>("locked", c => c.gameObject.AddComponent<KeyLock>().keyItemId = "key");
		Program.run(0.6f);
		activate(sealedChest);
		activate(sealedChest);
		Assert.Equal(2, GameEventLog.instance.entries.Count(e => e.Key == "This container is sealed."));
		activate(Program.potion);
		GameMgr.instance.saveGame();
		activate(sealedChest);
		Assert.True(Program.loot.myContainer.isVisible);
		Program.loot.myContainer.hide(false);
		activate(locked);
		Assert.Equal("It is locked.", lastEvent());
		Assert.False(Program.loot.myContainer.isVisible);
		playerInv.addItemInstance(ItemDefMgr.getItemDef("key"));
		activate(locked);
		Assert.True(Program.loot.myContainer.isVisible);
	}
	
	[Fact]
	public void chestIgnoresPressesWithinHalfASecond() {
		Program.run(0.3f);
		activate(Program.chest);
		Assert.False(Program.loot.myContainer.isVisible);
		Program.run(0.3f);
		activate(Program.chest);
		Assert.True(Program.loot.myContainer.isVisible);
		Program.click(Program.elem<SimpleGUIElement>("Close", Program.loot));
		activate(Program.chest);
		Assert.False(Program.loot.myContainer.isVisible);
	}
	
	[Fact]
	public void inventorySaveRoundTrip() {
		Inventory a = Program.obj("a", 0, 0).AddComponent<Inventory>();
		a.setGold(7);
		ItemInstance sword = a.addItemInstance(ItemDefMgr.getItemDef("sword"));
		sword.currentQuantity = 2;
		sword.isStolen = true;
		a.addItemInstance(ItemDefMgr.getItemDef("rune"));
		DataTable data = new DataTable();
		a.saveData(data);
		Inventory b = Program.obj("b", 0, 0).AddComponent<Inventory>();
		b.addItemInstance(ItemDefMgr.getItemDef("gem"));
		b.loadData(data);
		Assert.Equal(7, b.getGold());
		Assert.Equal(new[] { "sword", "rune" }, ids(b));
		Assert.Equal(new[] { "2 True", "1 False" }, b.getAllItems().Select(i => i.currentQuantity + " " + i.isStolen));
	}
	
	[Fact]
	public void worldItemsAreTakenStolenOnConfirmAndRestored() {
		Program.run(0.1f);
		activate(Program.potion);
		Assert.Equal(new[] { "potion" }, ids(playerInv));
		Assert.False(playerInv.getAllItems()[0].isStolen);
		Assert.Equal("potion", GameEventLog.instance.entries.Last().Value.name);
		Assert.True(Program.potion.GetComponent<AudioSource>().isPlaying);
		Assert.False(Program.potion.gameObject.activeSelf);
		activate(Program.gem);
		Assert.Equal("Steal this item?", GuiConfirmDialog.instance.labelQuestion.labelText);
		Program.click(GuiConfirmDialog.instance.btnCancel);
		Assert.False(GuiConfirmDialog.instance.isVisible);
		Assert.True(Program.gem.gameObject.activeSelf);
		activate(Program.gem);
		Program.click(GuiConfirmDialog.instance.btnConfirm);
		Assert.True(playerInv.getAllItems()[1].isStolen);
		Assert.Equal(MyGameMgr.getInstance().clipTake, SoundPoolMgr.instance.GetComponent<AudioSource>().clip);
		Program.visitTown();
		Assert.False(Program.potion.gameObject.activeSelf);
		Assert.True(Program.gem.gameObject.activeSelf);
	}
	
	[Fact]
	public void unknownIdsAndUnmetConditions() {
		ConditionDef never = new ConditionDef();
		never.dataId = "nothing";
		never.property = "x";
		LootWorld hidden = spawn<LootWorld>("hidden", w => { w.itemId = "gem"; w.activeConditions = new[] { never }; });
		LootWorld unknown = spawn<LootWorld>("unknown", w => w.itemId = "nope");
		LootChest empty = spawn<LootChest>("empty", c => c.lootId = "nope");
		Program.run(0.1f);
		Assert.False(hidden.gameObject.activeSelf);
		Assert.Null(unknown.ID);
		Assert.DoesNotContain(unknown, GameMgr.behaviours);
		Assert.Empty(empty.GetComponent<Inventory>().getAllItems());
		Assert.Equal(0, empty.GetComponent<Inventory>().getGold());
	}
	
// SHOP ================================================================================
	static string[] listed() { return Program.shop.myContainer.getChildren().Select(q => q.containerOrder + " " + q.labelText).ToArray(); }
	
	[Fact]
	public void shopListsSelectsAndSellsThroughTheConfirmDialog() {
		Program.run(0.1f);
		GuiInventoryTradeSpecial shop = Program.shop;
		SimpleGUI.instance.showOnlyElementsWithTag("GuiShop");
		Assert.Equal(new[] { "0 Healing Potion", "1 Iron Sword", "2 Oak Shield" }, listed());
		Assert.Equal("0", shop.labelGold.labelText);
		Program.run(0.1f);
		Assert.Equal("12", shop.labelArmor.labelText);
		Program.click(shop.myContainer.getChildren()[2]);
		Program.click(shop.myContainer.getChildren()[1]);
		Assert.Equal("Iron Sword", ItemInfoPanel.instance.labelName.labelText);
		Assert.Equal(new[] { shop.btnAction, shop.btnAction2 }, shop.actionContainer.getChildren());
		Assert.Equal(ItemInfoPanel.instance.getBottomElement().r.bottom, shop.btnAction.r.top);
		Program.click(shop.btnAction);
		Assert.Equal("Purchase this item?", GuiConfirmDialog.instance.labelQuestion.labelText);
		Program.click(GuiConfirmDialog.instance.btnConfirm);
		Assert.Equal(new[] { "sword" }, ids(playerInv));
		Assert.Equal(4, shop.shopInventory.getAllItems().Count);
	}
	
	[Fact]
	public void cancelShowsTheItemAgainAndHidingClearsTheSelection() {
		Program.run(0.1f);
		GuiInventoryTradeSpecial shop = Program.shop;
		SimpleGUI.instance.showOnlyElementsWithTag("GuiShop");
		SimpleGUIElement quad = shop.myContainer.getChildren()[0];
		Program.click(quad);
		Program.click(shop.btnAction);
		shop.actionContainer.clearChildren(false, null);
		Program.click(GuiConfirmDialog.instance.btnCancel);
		Assert.Empty(playerInv.getAllItems());
		Assert.Equal(2, shop.actionContainer.getChildren().Count);
		Assert.True(quad.isAnimating);
		shop.myContainer.hide(false);
		Assert.False(quad.isAnimating);
		Assert.Null(shop.currentSelection);
	}
	
	[Fact]
	public void shopFiltersByCategoryAndSlot() {
		GuiInventoryTradeSpecial shop = Program.shop;
		shop.shopInventory.addItemInstance(ItemDefMgr.getItemDef("cap"));
		Program.run(0.1f);
		shop.filterCategory = (int)ItemDef.ItemCategory.ARMOR;
		shop.refreshContents();
		Assert.Equal(new[] { "0 Leather Cap", "1 Oak Shield" }, listed());
		shop.filterIsSlot = true;
		shop.filterCategory = (int)Inventory.EquipSlot.HAND;
		shop.refreshContents();
		Assert.Equal(new[] { "0 Iron Sword", "1 Oak Shield" }, listed());
	}
	
	class FlashingShop : GuiInventoryTradeSpecial
	{
		public void flash(SimpleGUIMesh mesh) { StartCoroutine(doFlash(mesh)); }
	}
	
	[Fact]
	public void flashTurnsBetweenWhiteAndRedForASecondOrUntilDisabled() {
		FlashingShop shop = spawn<FlashingShop>("flashing", s => {});
		SimpleGUIMesh mesh = spawn<SimpleGUIMesh>("mesh", m => {});
		Program.run(0.1f);
		shop.flash(mesh);
		Assert.NotEqual(Color.white, mesh.meshColor);
		Program.run(0.5f);
		Assert.NotEqual(Color.white, mesh.meshColor);
		Program.run(0.6f);
		Assert.Equal(Color.white, mesh.meshColor);
		shop.flash(mesh);
		mesh.isEnabled = false;
		Program.run(0.1f);
		Assert.Equal(Color.white, mesh.meshColor);
	}
	
// LIGHTS AND MAP ======================================================================
	[Fact]
	public void lightModesSwitchTheOutdoorLightsMasksAndFog() {
		Light sun = Program.lightMgr.outdoorLights[0], moon = Program.lightMgr.outdoorLights[1];
		Light other = Program.lightMgr.gameObject.AddComponent<Light>();
		other.enabled = false;
		sun.cullingMask = 0;
		Program.lightMgr.setLightMode(LightMgr.WorldLightMode.OUTDOOR);
		Assert.True(sun.enabled && moon.enabled && !other.enabled);
		Assert.Equal((1 << MyGameMgr.LAYER_ACTIVATABLE) | (1 << MyGameMgr.LAYER_WORLD_PHYSICS), sun.cullingMask);
		Assert.Equal(-1, moon.cullingMask);
		Assert.Equal(MyGameMgr.getInstance().fogDensity, RenderSettings.fogDensity);
		RenderSettings.fogDensity = 5;
		sun.cullingMask = -1;
		other.enabled = true;
		Program.lightMgr.setLightMode(LightMgr.WorldLightMode.INDOOR);
		Assert.True(!sun.enabled && !moon.enabled && other.enabled);
		Assert.Equal(-1, sun.cullingMask);
		Assert.Equal(5, RenderSettings.fogDensity);
	}
	
	[Fact]
	public void cullLayerTakesOnlyALayerThatIsOnAndUnCullAddsIt() {
		Light light = Program.lightMgr.outdoorLights[0];
		light.cullingMask = 0b0100;
		LightMgr.cullLayer(light, 1);
		Assert.Equal(0b0100, light.cullingMask);
		LightMgr.cullLayer(light, 2);
		Assert.Equal(0, light.cullingMask);
		LightMgr.unCullLayer(light, 3);
		Assert.Equal(0b1000, light.cullingMask);
	}
	
	[Fact]
	public void mapRegionTracksThePlayerWhileEnabled() {
		Program.run(0.1f);
		MapLocalRegion region = Program.region;
		PlayerDataMgr data = PlayerDataMgr.instance;
		GuiMapLocalOverlay overlay = (GuiMapLocalOverlay)Object.FindObjectOfType(typeof(GuiMapLocalOverlay));
		region.gameObject.SendMessage("OnTriggerEnter", spawn<BoxCollider>("other", c => {}));
		Assert.Null(data.mapScene);
		region.gameObject.SendMessage("OnTriggerEnter", Program.player.GetComponent<Collider>());
		Assert.Equal("Dungeon", data.mapScene);
		Assert.Equal("Map_Dungeon", overlay.mapTexture.name);
		Assert.Equal("Cellar", overlay.groupId);
		Assert.Same(region, overlay.currentRegion);
		Transform player = Program.player.transform;
		player.position = new Vector3(25, 0, 15);
		Program.run(1);
		Assert.Equal(new Vector2(0.75f, 0.75f), data.mapPos);
		player.position = new Vector3(50, 0, 15);
		Program.run(1);
		Assert.Equal(new Vector2(0.75f, 0.75f), data.mapPos);
		region.gameObject.SetActive(false);
		player.position = new Vector3(15, 0, 5);
		Program.run(2);
		Assert.Equal(new Vector2(0.75f, 0.75f), data.mapPos);
		region.gameObject.SetActive(true);
		Assert.Equal(new Vector2(0.25f, 0.25f), data.mapPos);
	}
}
