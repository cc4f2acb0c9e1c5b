using System;
using System.Linq;
using UnityEngine;
using KeyTool;

/// <summary>
/// Manages lighting, primarily switching between indoor and outdoor mode 
/// </summary>
public class LightMgr : MonoBehaviour
{
	public enum WorldLightMode { OUTDOOR, INDOOR};
	// Singleton instance reference
	public static LightMgr instance;
	
	// Interface Parameters
	public WorldLightMode worldLightMode = WorldLightMode.OUTDOOR; 	// Light mode
	/// <summary>
	/// Only these lights are switched by setLightMode; any other Light in the scene keeps its state
	/// in both modes.
	/// </summary>
	public Light[] outdoorLights; 			// References to Lights that are only active outdoors
	
	// Initialize
	void Awake()
	{
		// Store reference to singleton class
		instance = this;
		
		if (GameMgr.instance == null) return;
	}
	
	/// <summary>
	/// Adds the layer to the Light's culling mask.
	/// </summary>
	public static void unCullLayer(Light light, int layer) {
		// The layer is masked to 0..31, so 32 sets bit 0 again and a negative layer wraps instead
		// of shifting out.
		light.cullingMask |= 1 << (layer & 31);
	}
	
	/// <summary>
	/// Removes the layer from the Light's culling mask.
	/// </summary>
	public static void cullLayer(Light light, int layer) {
		// The test comes first because XOR alone would switch a layer that is already culled back
		// on.
		if ((light.cullingMask & (1 << layer)) != 0) {
			light.cullingMask ^= 1 << (layer & 31);
		}
	}
	
	/// <summary>
	/// Leaves any light listed in specialLights untouched; every other light sees the activatable
	/// and world physics layers and stops lighting the post-GUI layer and the four GUI layers.
	/// </summary>
	public static void enableLightMasks(Light light) {
		// special light layers
		for (int i=0; i<MyGameMgr.getInstance().specialLights.Length; i++) {
			if (light == MyGameMgr.getInstance().specialLights[i]) return;
		}
		// used when inside
		unCullLayer(light, MyGameMgr.LAYER_ACTIVATABLE);
		unCullLayer(light, MyGameMgr.LAYER_WORLD_PHYSICS);
		cullLayer(light, MyGameMgr.LAYER_POST_GUI);
		
		// used when outside
		for (int i=0; i<4; i++) {
			// Culls four consecutive layers starting at LAYER_GUI0, e.g. LAYER_GUI0 = 8 covers
			// layers 8 to 11.
			cullLayer(light, MyGameMgr.LAYER_GUI0+i);
		}
	}
	
	/// <summary>
	/// Sets the light mode.
	/// </summary>
	/// <param name="lightMode">Light mode.</param>
	public void setLightMode(WorldLightMode lightMode) {
		worldLightMode = lightMode;
		// Only OUTDOOR resets masks and fog; INDOOR just turns the outdoor lights off and leaves
		// masks and fog as they are.
		if (worldLightMode == WorldLightMode.OUTDOOR) {
			// turn on outdoors light
			setLightState(outdoorLights, true);
			for (int i=0; i<outdoorLights.Length; i++) {
				enableLightMasks(outdoorLights[i]);
			}
			MyGameMgr.getInstance().applyDefaultFog();
			
		} else if (worldLightMode == WorldLightMode.INDOOR) {
			setLightState(outdoorLights, false);
		}
	}
	
	/// <summary>
	/// Activates or deactivates array of lights
	/// </summary>
	/// <param name="lights">Array of Lights</param>
	/// <param name="b">Activate when b = true / deactivate when b = false</param>
	protected void setLightState(Light[] lights, bool b) {
		// Null entries in the array are skipped, so a destroyed or unassigned Light does not stop
		// the rest from switching.
		for (int i=0; i<lights.Length; i++) {
			// Check for missing object
			if (lights[i] == null) continue;
			
			lights[i].enabled = b;
		}
	}
}
