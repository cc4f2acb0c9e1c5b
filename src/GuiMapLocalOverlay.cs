using UnityEngine;

/// <summary>
/// The local map screen: the scene's map, the region group and the current region.
/// </summary>
public class GuiMapLocalOverlay : MonoBehaviour
{
	public string groupId;
	public Texture mapTexture;
	public MapLocalRegion currentRegion;
	
	/// <summary>
	/// The map art is missing: a blank placeholder named after the scene.
	/// </summary>
	public void loadMapTexture(string scene) {
		mapTexture = new Texture();
		mapTexture.name = "Map_"+scene;
	}
	
	public void setCurrentRegion(MapLocalRegion region) {
		currentRegion = region;
	}
}
