using UnityEngine;

public class PlayerDataMgr : MonoBehaviour
{
	public static PlayerDataMgr instance;
	public string mapScene;
	public Vector2 mapPos;
	
	void Awake() {
		instance = this;
	}
}
