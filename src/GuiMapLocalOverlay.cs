using UnityEngine;

public class GuiMapLocalOverlay : MonoBehaviour
{
	public string groupId;
	public Texture mapTexture;
	public MapLocalRegion currentRegion;
	
	// The map art is missing: a blank placeholder named after the scene.
	public void loadMapTexture(string scene) {
		mapTexture = new Texture();
		mapTexture.name = "Map_"+scene;
	}
	
	public void setCurrentRegion(MapLocalRegion region) {
		currentRegion = region;
	}
}
