/*
 * Applies the stored SoundStatus to every AudioSource on this object when it wakes and plays them
 * all; outside the MainMenu scene it replays them every ten seconds after a one-second delay.
 */
using UnityEngine;

public class SoundsController : MonoBehaviour
{
    public AudioSource[] ad1;

    void Awake()
    {
        PlaySound();
        ad1 = gameObject.GetComponents<AudioSource>();
        for (int i = 0; i < ad1.Length; i++)
        {
            // A stored value other than ON or OFF leaves mute as it is.
            if (PlayerPrefs.GetString("SoundStatus") == "ON")
            {
                ad1[i].mute = false;
            }
            else if (PlayerPrefs.GetString("SoundStatus") == "OFF")
            {
                ad1[i].mute = true;
            }
        }
    }
    void Start()
    {
        if (Application.loadedLevelName != "MainMenu")
        {
            InvokeRepeating("PlaySound", 1f, 10f);
        }
    }

    public void PlaySound()
    {

        for (int i = 0; i < ad1.Length; i++)
        {
            ad1[i].Play();
        }
    }
}
