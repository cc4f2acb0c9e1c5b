/*
 * Trigger volume that, when the player enters, points the local map overlay at the current scene,
 * group and region. While enabled, it polls once a second to turn the player's world position into
 * a 0 to 1 map coordinate stored in PlayerDataMgr. That coordinate is written only while the
 * player is inside this region's collider bounds.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;
using KeyTool;

/// <summary>
/// Indicates a map region used to determine current in-game map position
/// </summary>
public class MapLocalRegion : MonoBehaviour
{
	public string groupId = null;
	protected GuiMapLocalOverlay localMap;
	
// INITIALIZATION ======================================================================
	// Initialize
	void Start()
	{
		localMap = (GuiMapLocalOverlay)FindObjectOfType(typeof(GuiMapLocalOverlay));
	}
	
	// Start periodic map position updates when enabled
	void OnEnable()
	{
		if (GameMgr.instance == null) return;
	
		StartCoroutine(doMapPosUpdate());
	}
	
// INTERACT ============================================================================
	void OnTriggerEnter(Collider other) {
		if (GameMgr.instance == null) return;
	
		if (other.gameObject != PlayerInterface.instance.currentActor.gameObject) return;
		
		PlayerDataMgr.instance.mapScene = Application.loadedLevelName;
		localMap.loadMapTexture(Application.loadedLevelName);
		localMap.groupId = groupId;
		localMap.setCurrentRegion(this);
	}
	
	private Vector2 tmpMapPos;
	public void updateMapPos() {
		if (calcMapPos(
			PlayerInterface.instance.currentActor.myTransform.position,
			out tmpMapPos))
		{
			PlayerDataMgr.instance.mapPos = tmpMapPos;
		}
	}
	
	IEnumerator doMapPosUpdate() {
		while (true) {
			updateMapPos();
			yield return new WaitForSeconds(1.0f);
		}
	}
	
	/// <summary>
	/// Normalizes x and z within the collider's world-space bounds. With bounds min x 10 and size x
	/// 20, a player at x 15 gives mapPos.x 0.25. Outside the bounds it returns false with a zero
	/// vector.
	/// </summary>
	public virtual bool calcMapPos(Vector3 pos, out Vector2 mapPos) {
		if (GetComponent<Collider>().bounds.Contains(pos)) {
			mapPos = Vector2.zero;
			
			mapPos.x = (pos.x - GetComponent<Collider>().bounds.min.x) / GetComponent<Collider>().bounds.size.x;
			mapPos.y = (pos.z - GetComponent<Collider>().bounds.min.z) / GetComponent<Collider>().bounds.size.z;
			
			return true;
		} else {
			mapPos = Vector2.zero;
			return false;
		}
	}
	
	void OnTriggerExit(Collider other) {
		if (other.gameObject != PlayerInterface.instance.currentActor.gameObject) return;
	}
	
}
