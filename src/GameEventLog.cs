using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The on-screen log of game events, each a text and an icon.
/// </summary>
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
