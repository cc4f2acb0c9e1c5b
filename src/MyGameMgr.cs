using UnityEngine;

public class MyGameMgr : GameMgr
{
	public const int LAYER_ACTIVATABLE = 8;
	public const int LAYER_WORLD_PHYSICS = 9;
	public const int LAYER_POST_GUI = 10;
	// The four GUI layers: LAYER_GUI0 to LAYER_GUI0+3
	public const int LAYER_GUI0 = 12;
	public static string LOG_DATA = "Data";
	public static string TAG_GUI_LOOT = "GuiLoot";
	
	public Light[] specialLights;
	public AudioClip clipTake;
	
	public static MyGameMgr getInstance() {
		return (MyGameMgr)instance;
	}
	
	public void applyDefaultFog() {
		RenderSettings.fog = true;
		RenderSettings.fogColor = new Color(0.5f, 0.5f, 0.6f, 1);
		RenderSettings.fogDensity = 0.01f;
	}
	
	public void showMessage(string text) {
		GameEventLog.instance.onGameEvent(text, null);
	}
	
	public void pauseGame() {
		Time.timeScale = 0;
	}
}
