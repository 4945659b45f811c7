/*
 * Keeps music and sound-effect volumes in line with the on/off flags stored in Game, driven by the
 * two toggle buttons and by the paired Mute/UnMute calls. Music sources are found by the "Music"
 * tag and silenced in Start, and the saved flags are applied a quarter second later. Each change
 * sets the flag and volume in Game, pushes the effect volume to clip-bearing sources, rewrites the
 * music sources, then saves. That order matters because SetSoundSettings also reaches the music
 * sources, which have clips, so the music loop must run after it.
 */
using UnityEngine;
 
public class AudioSettings : MonoBehaviour
{
	private AudioSource[] musics;
	
	private float musicVolume = 0.7f;
	
	public static AudioSettings instance = null;
	
	/// <summary>
	/// Static, so a Mute that finds its channel already off is remembered until the matching
	/// UnMute; for example, with music off, MuteMusic sets the flag and UnMuteMusic leaves the
	/// music at 0.
	/// </summary>
	private static bool alreadyMutedMusic = false;
	private static bool alreadyMutedSound = false;
	
	public UIStateToggleBtn soundButton;
	public UIStateToggleBtn musicButton;

	void Awake() {
		// Only the first instance is stored here; later instances leave the static reference
		// unchanged.
		if(instance == null) { instance = this; }

		((UIManager)GameObject.Find("UIManager").GetComponent("UIManager")).pointerType = UIManager.POINTER_TYPE.TOUCHPAD;
	}
	
	void Start () {
		GameObject[] gameObjectMusics = GameObject.FindGameObjectsWithTag("Music");
		musics = new AudioSource[gameObjectMusics.Length];
		for (int i = 0; i < gameObjectMusics.Length; i++)
		{
			musics[i] = gameObjectMusics[i].GetComponent<AudioSource>();
			musics[i].volume = 0;
		}
		
		Invoke("SetInitialSoundSettings", 0.25f);
	}
	
	void SetInitialSoundSettings() {
		// Any value other than 1 counts as sound off.
		if(Game.soundStatus != 1) {
			soundButton.SetState(1);
			Game.soundEffectVolume = 0;
		} else {
			Game.soundEffectVolume = 1;
		}
		
		SetSoundSettings();

		if(Game.musicStatus == 1) {
			musicButton.SetState(0);
			Game.musicVolume = musicVolume;
		} else {
			musicButton.SetState(1);
			Game.musicVolume = 0f;
		}

		for (int i = 0; i < musics.Length; i++)
		{
			musics[i].volume = Game.musicVolume;
		}
	}
	
	public void MusicONOFFButtonClicked() {
		if(Game.musicStatus == 1) {
			musicButton.SetState(1);
			Game.musicStatus = 0;
			Game.musicVolume = 0f;
		} else {
			musicButton.SetState(0);
			Game.musicStatus = 1;
			Game.musicVolume = musicVolume;
		}
		
		for (int i = 0; i < musics.Length; i++)
		{
			musics[i].volume = Game.musicVolume;
		}
		
		Game.SaveGameSettings();
	}
	
	public void SoundONOFFButtonClicked() {
		if(Game.soundStatus == 1) {
			soundButton.SetState(1);
			Game.soundStatus = 0;
			Game.soundEffectVolume = 0;
		} else {
			soundButton.SetState(0);
			Game.soundStatus = 1;
			Game.soundEffectVolume = 1;
		}
		
		SetSoundSettings();

		for (int i = 0; i < musics.Length; i++)
		{
			musics[i].volume = Game.musicVolume;
		}
		
		Game.SaveGameSettings();
	}
	
	public static void SetSoundSettings() {
		AudioSource[] sounds = (AudioSource[])FindObjectsOfType(typeof(AudioSource));
		for (int i = 0; i < sounds.Length; i++)
		{
			if(!sounds[i].clip) {continue; }
			sounds[i].volume = Game.soundEffectVolume;
		}
	}
	
	public void MuteSound() {
		if(Game.soundStatus == 1) {
			Game.soundStatus = 0;
			Game.soundEffectVolume = 0;
		} else {
			// UnMuteSound clears the flag once it has kept sound off.
			alreadyMutedSound = true;
		}
		
		SetSoundSettings();

		
		for (int i = 0; i < musics.Length; i++)
		{
			musics[i].volume = Game.musicVolume;
		}
		
		Game.SaveGameSettings();
	}

	public void MuteMusic() {
		if(Game.musicStatus == 1) {
			Game.musicStatus = 0;
			Game.musicVolume = 0f;
		} else {
			alreadyMutedMusic = true;
		}
		
		for (int i = 0; i < musics.Length; i++)
		{
			musics[i].volume = Game.musicVolume;
		}
		
		Game.SaveGameSettings();
	}
	
	public void UnMuteSound() {
		
		if(Game.soundStatus == 0 && !alreadyMutedSound) {
			Game.soundStatus = 1;
			Game.soundEffectVolume = 1;
		}
		alreadyMutedSound = false;
		
		SetSoundSettings();

		for (int i = 0; i < musics.Length; i++)
		{
			musics[i].volume = Game.musicVolume;
		}
		Game.SaveGameSettings();
	}

	public void UnMuteMusic() {
		if(Game.musicStatus == 0 && !alreadyMutedMusic) {
			Game.musicStatus = 1;
			Game.musicVolume = musicVolume;
		}
		alreadyMutedMusic = false;
		
		for (int i = 0; i < musics.Length; i++)
		{
			musics[i].volume = Game.musicVolume;
		}
		Game.SaveGameSettings();
	}
}
