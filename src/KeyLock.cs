using UnityEngine;

/// <summary>
/// Locks its object: it opens only while the current actor holds the key item.
/// </summary>
public class KeyLock : MonoBehaviour
{
	public string keyItemId;
	
	public static bool tryActivate(GameObject go) {
		KeyLock keyLock = go.GetComponent<KeyLock>();
		if (keyLock == null) return true;
		if (PlayerInterface.instance.currentActor.inventory.getAllItems().Exists(i => i.def.id == keyLock.keyItemId)) return true;
		MyGameMgr.getInstance().showMessage("It is locked.");
		return false;
	}
}
