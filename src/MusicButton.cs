using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Music button component extends from Button class. This class exposed static variable so that we can turn on/off the sound on any script for the game.
/// </summary>
public class MusicButton : Button {
	//Sounding icon
	public Sprite SoundSprite;
	//Silent icon
	public Sprite NoSoundSprite;
	//The image component of this
	private Image MusicIcon;
	//This static variable is to turn on/off the sound on any script for the game.
	public static int SoundEnabled = 1;

	/// <summary>
    /// Start is called on the frame when a script is enabled just before any of the Update methods is called the first time.
    /// </summary>
    void Start () {
		MusicIcon = GetComponent<Image> ();
		//Check which image should be shown on this button
		SoundEnabled = PlayerPrefs.GetInt("SoundEnabled", 1);
		// A missing key reads as 1, so sound starts on. Only 0 and 1 are ever written, and the
		// players mute only on exactly 0.
		if (SoundEnabled == 1) {
			MusicIcon.sprite = SoundSprite;
		}
		else {
			MusicIcon.sprite = NoSoundSprite;
		}
		
	}

	/// <summary>
	/// Overrides the PointerUp of Button. This is to handle logic User_Interface when user taps on this Music Button.
	/// </summary>
	/// <param name="ped">Ped.</param>
	public override void OnPointerUp (PointerEventData ped)
	{
		base.OnPointerUp (ped);
		//Check which image should be changed on this and turn on/off the sound on this when user taps on this button
		if (SoundEnabled == 1) {
			MusicIcon.sprite = NoSoundSprite;
			// The static SoundEnabled changes at once, so every script reads the new state on its
			// next sound.
			SoundEnabled = 0;
		}
		else {
			MusicIcon.sprite = SoundSprite;
			SoundEnabled = 1;
		}
		// The choice is saved on every toggle so it outlives the app.
		PlayerPrefs.SetInt("SoundEnabled", SoundEnabled);
	}
}
