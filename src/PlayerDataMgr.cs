using UnityEngine;

/// <summary>
/// The player's data: the scene of the map shown and the position on it.
/// </summary>
public class PlayerDataMgr : MonoBehaviour
{
	public static PlayerDataMgr instance;
	public string mapScene;
	public Vector2 mapPos;
	
	void Awake() {
		instance = this;
	}
}
