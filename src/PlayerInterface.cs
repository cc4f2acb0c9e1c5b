using UnityEngine;

public class PlayerInterface : MonoBehaviour
{
	public static PlayerInterface instance;
	public GameActor currentActor;
	public SimpleGUIElement actionWheel;
	
	void Awake() {
		instance = this;
	}
}
