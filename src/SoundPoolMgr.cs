using UnityEngine;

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
