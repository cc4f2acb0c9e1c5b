using UnityEngine;

/// <summary>
/// The player's side of the game: the actor played and the action wheel.
/// </summary>
public class PlayerInterface : MonoBehaviour
{
	public static PlayerInterface instance;
	public GameActor currentActor;
	public SimpleGUIElement actionWheel;
	
	void Awake() {
		instance = this;
	}
}
