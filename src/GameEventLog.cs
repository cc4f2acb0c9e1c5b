using System.Collections.Generic;
using UnityEngine;

public class GameEventLog : MonoBehaviour
{
	public static GameEventLog instance;
	public List<KeyValuePair<string, Texture>> entries = new List<KeyValuePair<string, Texture>>();
	
	void Awake() {
		instance = this;
	}
	
	public void onGameEvent(string text, Texture icon) {
		entries.Add(new KeyValuePair<string, Texture>(text, icon));
		print("event: "+text);
	}
}
