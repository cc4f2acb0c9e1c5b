using UnityEngine;

/// <summary>
/// Plays clips at objects that have no AudioSource of their own, through the AudioSource on its own object.
/// </summary>
public class SoundPoolMgr : MonoBehaviour
{
	public static SoundPoolMgr instance;
	
	void Awake() {
		instance = this;
	}
	
	public void playClip(GameObject go, AudioClip clip) {
		transform.position = go.transform.position;
		AudioSource source = GetComponent<AudioSource>();
		source.clip = clip;
		source.Play();
	}
}
