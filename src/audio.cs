/*
 * Runs the settings screen for music, sound and vibration, each stored in PlayerPrefs as the
 * string ON or OFF. Awake writes ON for any missing key, then sets the buttons, the music mute and
 * the vibration indicator to match the stored values. Each Change method flips one value together
 * with its visuals.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class audio : MonoBehaviour
{
	public Button soundButton, musicButton,vibrateButton;
	public Sprite SoundOn, SoundOff,vibrationOn;
    public Sprite MusicOn,MusicOff,vibrationOff;
	public AudioSource MusicAudio;
    public GameObject VibrationSelector;

	void Awake()
	{
		if (!PlayerPrefs.HasKey("MusicStatus"))
		{
			PlayerPrefs.SetString("MusicStatus", "ON");
		}
		if (!PlayerPrefs.HasKey("SoundStatus"))
		{
			PlayerPrefs.SetString("SoundStatus", "ON");
		}
		if(!PlayerPrefs.HasKey("VibrationStatus"))
		{
			PlayerPrefs.SetString("VibrationStatus","ON");
		}
	
		// A stored value other than ON or OFF leaves the visuals as they are set in the scene, and
		// the Change methods below also do nothing for such a value.
		if (PlayerPrefs.GetString("MusicStatus") == "ON")
		{
			musicButton.image.sprite =MusicOn;
			MusicAudio.mute = false;
		}
		else if (PlayerPrefs.GetString("MusicStatus") == "OFF")
		{
			musicButton.image.sprite =MusicOff;
			MusicAudio.mute = true;
		}

		if (PlayerPrefs.GetString("SoundStatus") == "ON")
		{
			soundButton.image.sprite = SoundOn;
		}
		else if (PlayerPrefs.GetString("SoundStatus") == "OFF")
		{
			soundButton.image.sprite =  SoundOff;
		}
        if (PlayerPrefs.GetString("VibrationStatus") == "ON")
        {
            VibrationSelector.SetActive(true);
        }
        else if (PlayerPrefs.GetString("VibrationStatus") == "OFF")
        {
            VibrationSelector.SetActive(false);
        }

	}
	public void MusicChange()
	{
		if (PlayerPrefs.GetString("MusicStatus") == "ON")
		{
			PlayerPrefs.SetString("MusicStatus", "OFF");
			musicButton.image.sprite = MusicOff;
			MusicAudio.mute = true;
		}
		else if (PlayerPrefs.GetString("MusicStatus") == "OFF")
		{
			PlayerPrefs.SetString("MusicStatus", "ON");
			musicButton.image.sprite = MusicOn;
			MusicAudio.mute = false;
		}


	}
	/// <summary>
	/// Only the stored value and the sprite change here; SoundsController reads SoundStatus in its
	/// Awake, so audio sources pick up the setting when such a component next wakes.
	/// </summary>
	public void SoundChange()
	{
		if (PlayerPrefs.GetString("SoundStatus") == "ON")
		{
			PlayerPrefs.SetString("SoundStatus", "OFF");
			soundButton.image.sprite = SoundOff;
		}
		else if (PlayerPrefs.GetString("SoundStatus") == "OFF")
		{
			PlayerPrefs.SetString("SoundStatus", "ON");
			soundButton.image.sprite = SoundOn;
		}


	}
    public void VibrationChange()
    {
        if (PlayerPrefs.GetString("VibrationStatus") == "ON")
        {
            PlayerPrefs.SetString("VibrationStatus", "OFF");
            VibrationSelector.SetActive(false);
        }
        else if (PlayerPrefs.GetString("VibrationStatus") == "OFF")
        {
            PlayerPrefs.SetString("VibrationStatus", "ON");
            VibrationSelector.SetActive(true);
            // Vibrates once as feedback when vibration is turned back on.
            Handheld.Vibrate();    
        }


    }
}
