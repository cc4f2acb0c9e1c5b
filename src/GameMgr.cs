using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using KeyTool;

/// <summary>
/// Runs the game behaviours' init levels, saves and scene changes. The data tables live for the
/// whole play session.
/// </summary>
public class GameMgr : MonoBehaviour
{
	public static GameMgr instance;
	public static Dictionary<string, DataTable> dataTables = new Dictionary<string, DataTable>();
	public static List<GameBehaviour> behaviours = new List<GameBehaviour>();
	
	void Awake() {
		instance = this;
	}
	
	public static void registerGameBehaviour(GameBehaviour behaviour) {
		behaviours.Add(behaviour);
	}
	
	void Start() {
		for (GameBehaviour.InitLevel level = GameBehaviour.InitLevel.ONE; level <= GameBehaviour.InitLevel.THREE; level++) {
			foreach (GameBehaviour b in behaviours.ToList()) b.onGameInit(level);
		}
	}
	
	public void saveGame() {
		foreach (GameBehaviour b in behaviours) b.onGameSave();
	}
	
	// Saves, tells each behaviour, drops the tables that are not persistent and loads the scene;
	// the host then builds it.
	public void changeScene(string levelName) {
		saveGame();
		foreach (GameBehaviour b in behaviours) b.onSceneChange();
		foreach (string id in dataTables.Keys.ToList()) {
			if (!dataTables[id].persistent) dataTables.Remove(id);
		}
		behaviours.Clear();
		Application.LoadLevel(levelName);
	}
}
