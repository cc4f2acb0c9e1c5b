using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part: builds the scene as Unity would load it, runs frames and plays each job once.
/// </summary>
public static class Program
{
	public static GameActor player;
	public static LootChestAuto chest;
	public static LootWorld potion, gem;
	public static GuiInventoryLoot loot;
	public static GuiInventoryTradeSpecial shop;
	public static LightMgr lightMgr;
	public static MapLocalRegion region;
	public static MovingObject mover;
	
	// Inactive until its components are added and set, as Unity loads an object.
	public static GameObject obj(string name, float x, float z) {
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.position = new Vector3(x, 0, z);
		return go;
	}
	
	public static T elem<T>(string cmd, GuiInventory screen) where T : SimpleGUIElement, new() {
		T e = new GameObject(cmd).AddComponent<T>();
		e.elemData1 = cmd;
		e.screen = screen;
		e.useAutoLayout = true;
		return e;
	}
	
	public static LootWorld world(string itemId, float x, bool isStealing) {
		GameObject go = obj(itemId, x, 2);
		LootWorld w = go.AddComponent<LootWorld>();
		w.itemId = itemId;
		w.isStealing = w.resetOnSceneChange = isStealing;
		go.SetActive(true);
		return w;
	}
	
	public static void buildScene() {
		GameObject go = obj("GameMgr", 0, 0);
		MyGameMgr mgr = go.AddComponent<MyGameMgr>();
		mgr.clipTake = new AudioClip();
		go.AddComponent<AudioSource>();
		go.AddComponent<SoundPoolMgr>();
		go.AddComponent<GameEventLog>();
		go.SetActive(true);
		
		go = obj("Player", 15, 5);
		go.AddComponent<Inventory>();
		go.AddComponent<BoxCollider>();
		player = go.AddComponent<GameActor>();
		player.classId = "Rogue";
		player.armor = 12;
		PlayerInterface pi = go.AddComponent<PlayerInterface>();
		pi.currentActor = player;
		pi.actionWheel = elem<SimpleGUIElement>("wheel", null);
		go.AddComponent<PlayerDataMgr>();
		go.SetActive(true);
		
		go = obj("GUI", 0, 0);
		SimpleGUI gui = go.AddComponent<SimpleGUI>();
		ItemInfoPanel panel = go.AddComponent<ItemInfoPanel>();
		panel.labelName = elem<SimpleGUIElement>("name", null);
		panel.labelCategory = elem<SimpleGUIElement>("category", null);
		GuiConfirmDialog dialog = go.AddComponent<GuiConfirmDialog>();
		dialog.labelQuestion = elem<SimpleGUIElement>("question", null);
		dialog.btnConfirm = elem<SimpleGUIElement>("yes", null);
		dialog.btnCancel = elem<SimpleGUIElement>("no", null);
		go.SetActive(true);
		
		go = obj("GuiLoot", 0, 0);
		go.tag = MyGameMgr.TAG_GUI_LOOT;
		loot = go.AddComponent<GuiInventoryLoot>();
		loot.myContainer = go.AddComponent<SimpleGUIContainer>();
		loot.labelTitle = elem<SimpleGUIElement>("title", loot);
		go.SetActive(true);
		
		go = obj("GuiShop", 0, 0);
		go.tag = "GuiShop";
		shop = go.AddComponent<GuiInventoryTradeSpecial>();
		shop.myContainer = go.AddComponent<SimpleGUIContainer>();
		shop.actionContainer = elem<SimpleGUIContainer>("actions", shop);
		shop.filterContainer = elem<SimpleGUIContainer>("filter", shop);
		shop.filterContainer.addChildElement(elem<SimpleGUIElement>("-1", shop));
		shop.labelGold = elem<SimpleGUIElement>("gold", shop);
		shop.labelArmor = elem<SimpleGUIElement>("armor", shop);
		shop.btnAction = elem<SimpleGUIElement>("", shop);
		shop.btnAction2 = elem<SimpleGUIElement>("", shop);
		shop.shopInventory = go.AddComponent<Inventory>();
		foreach (string id in new[] { "sword", "rune", "shield", "potion" })
			shop.shopInventory.addItemInstance(ItemDefMgr.getItemDef(id));
		gui.screens = new[] { loot.myContainer, shop.myContainer };
		go.SetActive(true);
		
		go = obj("Lights", 0, 0);
		lightMgr = go.AddComponent<LightMgr>();
		lightMgr.outdoorLights = new[] { go.AddComponent<Light>(), go.AddComponent<Light>() };
		mgr.specialLights = new[] { lightMgr.outdoorLights[1] };
		go.SetActive(true);
		
		go = obj("Chest", 2, 8);
		chest = go.AddComponent<LootChestAuto>();
		LootConfig config = go.AddComponent<LootConfig>();
		config.lootWarrior = "ChestWarrior";
		config.lootRogue = "ChestRogue";
		config.lootRanger = "ChestRanger";
		config.lootMage = "ChestMage";
		go.SetActive(true);
		potion = world("potion", 4, false);
		potion.gameObject.AddComponent<AudioSource>();
		gem = world("gem", 6, true);
		
		go = obj("Region", 20, 10);
		go.AddComponent<BoxCollider>().size = new Vector3(20, 10, 20);
		region = go.AddComponent<MapLocalRegion>();
		region.groupId = "Cellar";
		go.SetActive(true);
		obj("Map", 0, 0).AddComponent<GuiMapLocalOverlay>().gameObject.SetActive(true);
		
		go = obj("Platform", 0, 0);
		mover = go.AddComponent<MovingObject>();
		mover.moveSpeed = 2;
		mover.timePause = 1;
		mover.t = new[] { obj("wp0", 0, 0).transform, obj("wp1", 4, 0).transform, obj("wp2", 4, 4).transform };
		go.SetActive(true);
	}
	
	// To a scene with only a game manager and back.
	public static void visitTown() {
		MyGameMgr.getInstance().changeScene("Town");
		obj("GameMgr", 0, 0).AddComponent<MyGameMgr>().gameObject.SetActive(true);
		run(0.5f);
		MyGameMgr.getInstance().changeScene("Dungeon");
		buildScene();
		Application.RunFrame(0.05f);
	}
	
	public static void run(float seconds) {
		for (float t=0; t<seconds; t+=0.05f) Application.RunFrame(0.05f);
	}
	
	public static void activate(Component c) {
		c.gameObject.SendMessage("onActivate");
	}
	
	public static void click(SimpleGUIElement e) {
		SimpleGUI.instance.onClick(e);
	}
	
	public static string names(Inventory inv) {
		return string.Join(", ", inv.getAllItems().Select(i => i.def.name + (i.isStolen ? " (stolen)" : "")));
	}
	
	public static string listed() {
		return string.Join(", ", shop.myContainer.getChildren().Select(q => q.containerOrder + " " + q.labelText));
	}
	
	static void say(string text) {
		Console.WriteLine("> " + text);
	}
	
	public static void Main() {
		Application.LoadLevel("Dungeon");
		buildScene();
		Transform t = mover.transform;
		for (int i=0; i<4; i++) {
			run(i == 0 ? 3.1f : 3);
			say("Moving object at " + t.position + ", facing " + t.rotation.eulerAngles + " at " + Time.time.ToString("F1") + " s");
		}
		
		activate(chest);
		say(player.classId + "'s chest " + chest.lootId + " open " + loot.myContainer.isVisible + ", time scale " + Time.timeScale + ": " + names(loot.inventoryToDisplay));
		click(loot.myContainer.getChildren()[0]);
		click(elem<SimpleGUIElement>("Take", loot));
		click(elem<SimpleGUIElement>("Close", loot));
		say("Took one, closed; time scale " + Time.timeScale);
		activate(potion);
		activate(gem);
		say("Asked: " + GuiConfirmDialog.instance.labelQuestion.labelText);
		click(GuiConfirmDialog.instance.btnConfirm);
		say("Player holds " + names(player.inventory));
		
		SimpleGUI.instance.showOnlyElementsWithTag("GuiShop");
		run(0.1f);
		say("Shop lists " + listed() + "; gold " + shop.labelGold.labelText + ", armor " + shop.labelArmor.labelText);
		click(shop.myContainer.getChildren()[1]);
		click(shop.btnAction);
		click(GuiConfirmDialog.instance.btnConfirm);
		say("Bought: player holds " + names(player.inventory) + "; shop holds " + names(shop.shopInventory));
		
		foreach (LightMgr.WorldLightMode mode in new[] { LightMgr.WorldLightMode.INDOOR, LightMgr.WorldLightMode.OUTDOOR }) {
			lightMgr.setLightMode(mode);
			say(mode + ": " + string.Join(", ", lightMgr.outdoorLights.Select(l => l.enabled + " mask " + l.cullingMask.ToString("X"))) + ", fog " + RenderSettings.fog);
		}
		
		region.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
		run(1);
		say("Map of " + PlayerDataMgr.instance.mapScene + ", region " + region.groupId + ", at " + PlayerDataMgr.instance.mapPos.x + ", " + PlayerDataMgr.instance.mapPos.y);
		
		Vector3 last = t.position;
		visitTown();
		say("Back: chest " + names(chest.GetComponent<Inventory>()) + "; potion shown " + potion.gameObject.activeSelf + ", gem shown " + gem.gameObject.activeSelf + "; moving object left at " + last + ", goes on from " + mover.transform.position);
	}
}
