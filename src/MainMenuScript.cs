/*
 * Drives the main menu scene by switching the menu, settings, quit-confirmation and first-run
 * privacy panels on and off from public methods. Update maps the Escape key onto those same
 * methods and redraws the control-mode selector from PlayerPrefs each frame. The isQuit and
 * isSetting flags record which dialog is open and choose what Escape does. The stored keys
 * ControlMode, PrivacyPolicy and remove_ads carry state across scenes, and remove_ads guards every
 * showBanner call here.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class menuManager : MonoBehaviour
{

		public GameObject closeDialog, MainMenu, settingDialog;
		public bool isQuit, isSetting;
		public GameObject TiltSelected, ButtonSelected;
		public GameObject ButtonSelector,TiltSelector;
		public GameObject Menu, Privacy;

		void Awake ()
		{
				Screen.sleepTimeout = SleepTimeout.NeverSleep;
				// timeScale and AudioListener.volume are global and persist across scene loads, so
				// they are reset here to run the menu at normal speed and full volume.
				Time.timeScale = 1;
				AudioListener.volume=1;
				// Runs on every load of this scene, so a tilt choice stored earlier is reset to
				// touch whenever the menu is shown again.
				PlayerPrefs.SetInt ("ControlMode", (int)ControlMode.touch);
		}

		void Start ()
		{
				isSetting = false;
				isQuit = false;
				// Skips the Privacy panel once WaitforLoad has stored 1.
				if (PlayerPrefs.GetInt ("PrivacyPolicy") == 1) {
						Privacy.SetActive (false);
						Menu.SetActive (true);
						// An unset remove_ads reads as 0, so the banner shows unless a 1 has been
						// stored.
						if (PlayerPrefs.GetInt ("remove_ads") != 1) {
								AdsManager.Instance.showBanner ();
						}
				}
		}

		public void PolicyLink ()
		{
				Application.OpenURL ("https://www.examplestudio.com/privacy-policy");
		}

		public void TiltModeActive ()
		{
				// Update reads this value on the next frame and swaps the two selectors.
				PlayerPrefs.SetInt ("ControlMode", (int)ControlMode.tilt);
		}

		public void HandleModeActive ()
		{
				PlayerPrefs.SetInt ("ControlMode", (int)ControlMode.touch);
		}

	

		public void WaitforLoad ()
		{
				// GetInt returns 0 for a missing key, so this runs only on the first call; later
				// calls find 1 and do nothing.
				if (PlayerPrefs.GetInt ("PrivacyPolicy") == 0) {
						PlayerPrefs.SetInt ("PrivacyPolicy", 1);
						Privacy.SetActive (false);
						Menu.SetActive (true);
						AdsManager.Instance.hideBanner ();
				}
		}
		
		void Update ()  // Command to quit the game when back button is pressed
		{
			// The branches are exclusive, so one press does one thing. From the menu, Escape opens
			// the quit dialog and sets isQuit; the next press then hits the second branch and
			// closes it via No. That second branch also requires the loaded scene to be named
			// MainMenu.
			if (Input.GetKeyDown (KeyCode.Escape) && !isQuit && !isSetting) {
				Exit ();
				
			} else if (Input.GetKeyDown (KeyCode.Escape) && Application.loadedLevelName == "MainMenu" 
			           && isQuit) {
				No ();
				
				
			} else if (Input.GetKeyDown (KeyCode.Escape) && isSetting && !isQuit) {
				SettingBack ();
				
			}
			
			// Re-synced every frame from PlayerPrefs. Any value other than touch or tilt leaves
			// both selectors as they were.
			if (PlayerPrefs.GetInt("ControlMode") == (int)ControlMode.touch) {
				ButtonSelector.SetActive(true);
				TiltSelector.SetActive(false);
			}
			if (PlayerPrefs.GetInt("ControlMode") == (int)ControlMode.tilt) {
				ButtonSelector.SetActive(false);
				TiltSelector.SetActive(true);
			}
			
		}

		public void Play ()
		{
				Application.LoadLevel ("LevelSelection");
		}

		public void Share ()
		{
				SocialNetworks.ShareURL ("Mountain Bicycle Race","https://play.google.com/store/apps/details?id=com.examplestudio.downhill.bike");
		}

		public void More ()
		{
				Application.OpenURL ("https://play.google.com/store/apps/developer?id=ExampleStudio");
		}

		public void RateUs ()
		{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.downhill.bike&hl=en");
		}
	
		public void Setting ()
		{
				isSetting = true;
				settingDialog.SetActive (true);
				MainMenu.SetActive (false);
				if (PlayerPrefs.GetInt ("remove_ads") != 1) {
						AdsManager.Instance.showBanner ();
				}
		}
	
		public void SettingBack ()
		{
				isSetting = false;
				settingDialog.SetActive (false);
				MainMenu.SetActive (true);
				if (PlayerPrefs.GetInt ("remove_ads") != 1) {
						AdsManager.Instance.showBanner ();
			
			
				}
		}
	
		public void Exit ()
		{
				closeDialog.SetActive (true);
				MainMenu.SetActive (false);
				isQuit = true;
		
				if (PlayerPrefs.GetInt ("remove_ads") != 1) {
						AdsManager.Instance.showBanner ();
			
				}
		}
	
		public void Yes ()
		{
				Application.Quit ();
		}
	
		public void No ()
		{
				isQuit = false;
		
				MainMenu.SetActive (true);
				closeDialog.SetActive (false);
				if (PlayerPrefs.GetInt ("remove_ads") != 1) {
						AdsManager.Instance.showBanner ();
			
				}
		}

		public void UseAccelerometer ()
		{
				// Writes the ControlType string key, not the ControlMode int that Update reads, so
				// this method and UseButtons do not move ButtonSelector or TiltSelector.
				PlayerPrefs.SetString ("ControlType", "Accelerometer");
				TiltSelected.SetActive (true);
				ButtonSelected.SetActive (false);
		}

		public void UseButtons ()
		{
				PlayerPrefs.SetString ("ControlType", "buttons");
				TiltSelected.SetActive (false);
				ButtonSelected.SetActive (true);
		}
}

/// <summary>
/// Stored as an int in the ControlMode preference, so renumbering changes what a saved choice means.
/// </summary>
public enum ControlMode
{
		simple=1,
		touch=2,
		tilt=3
}
