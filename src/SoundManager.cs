/*
 * Plays one-shot sound effects from two clip lists. The mute setting is checked on every call.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	
	public int seStatus;

	public AudioClip[] mainSoundEffect;
	public AudioClip[] gameSoundEffect;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	public void PlayMainSE(int seNum)
	{
		// Reread on each call, so a change to the setting applies at once. A stored 1 mutes. If
		// the key is missing it defaults to 0, which plays.
		seStatus = PlayerPrefs.GetInt ("SEStatus", 0);
		
		if (seStatus == 1) {
			return;
		} 
		
		// The clip plays at the world origin, and seNum must be a valid index.
		AudioSource.PlayClipAtPoint (mainSoundEffect [seNum], Vector3.zero);
	}
	
	public void PlayGameSE(int seNum)
	{
		seStatus = PlayerPrefs.GetInt ("SEStatus", 0);
		
		if (seStatus == 1) {
			return;
		} 
		
		AudioSource.PlayClipAtPoint (gameSoundEffect [seNum], Vector3.zero);
	}
	
}
