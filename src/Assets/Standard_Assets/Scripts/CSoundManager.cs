using UnityEngine;

// The game's sound output, kept across scenes.
public class CSoundManager : MonoBehaviour {
	public static CSoundManager s_oSoundManager;

	void Awake(){
		// The last Awake wins, so a second instance replaces the static.
		s_oSoundManager = this;
		DontDestroyOnLoad(gameObject);
	}

	public void muteAllSounds(bool bMute){
		AudioListener.volume = bMute ? 0f : 1f;
	}
}
