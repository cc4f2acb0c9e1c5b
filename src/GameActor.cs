using UnityEngine;

public class GameActor : MonoBehaviour
{
	public string classId;
	public string faction;
	public int armor;
	public Inventory inventory;
	public Transform myTransform;
	
	void Awake() {
		myTransform = transform;
		inventory = GetComponent<Inventory>();
	}
	
	public bool isEnemy(GameActor other) {
		return other.faction != faction;
	}
}
