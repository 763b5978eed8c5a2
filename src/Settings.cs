/*
 * Drives the audio settings UI. Start seeds the "Music" and "Sound" prefs with 1 when absent,
 * loads them into the sliders, and picks button sprites by whether global volume is zero (index 0
 * muted, index 1 on). Mute and Mute1 both toggle volume between 0 and 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour {

	public Sprite[] SoundSprites;
	public Sprite[] MusicSprites;
	public Image SoundButn;
	public Image MusicButton;
	public Slider MusicSlider;
	public Slider SoundSlider; 


	void Start () {

		if(!PlayerPrefs.HasKey("Music")){
			PlayerPrefs.SetFloat("Music",1);
		}
		if(!PlayerPrefs.HasKey("Sound")){
			PlayerPrefs.SetFloat("Sound",1);
		}
		
		MusicSlider.value = PlayerPrefs.GetFloat("Music");
		SoundSlider.value = PlayerPrefs.GetFloat("Sound");

		// Exact equality: only a volume of exactly 0 shows the muted sprites, so 0.01 shows them
		// as on.
		if(AudioListener.volume == 0){
			SoundButn.sprite = SoundSprites[0];
			MusicButton.sprite = MusicSprites[0];
		}else{
			SoundButn.sprite = SoundSprites[1];
			MusicButton.sprite = MusicSprites[1];
		}
	}

	public void Mute () {
		if(AudioListener.volume == 0){
			AudioListener.volume = 1;
			SoundButn.sprite = SoundSprites[1];
			MusicButton.sprite = MusicSprites[1];
		}else{
			AudioListener.volume = 0;
			SoundButn.sprite = SoundSprites[0];
			MusicButton.sprite = MusicSprites[0];
		}

	}

	public void Mute1 () {
		if(AudioListener.volume == 0){
			AudioListener.volume = 1;
			SoundButn.sprite = SoundSprites[1];
			MusicButton.sprite = MusicSprites[1];
		}else{
			AudioListener.volume = 0;
			SoundButn.sprite = SoundSprites[0];
			MusicButton.sprite = MusicSprites[0];
		}

	}
	
	/// <summary>
	/// Both sliders are saved, but the listener volume is set from the Music value alone.
	/// </summary>
	public void UpdateAudioSettings () {
		PlayerPrefs.SetFloat("Sound", SoundSlider.value);
		PlayerPrefs.SetFloat("Music", MusicSlider.value);
		AudioListener.volume = PlayerPrefs.GetFloat("Music");
	}
}
