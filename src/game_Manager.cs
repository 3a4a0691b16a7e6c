/*
 * Runs one gameplay scene. Start resets the shared flags and shows the settings panel,
 * ActiveGameplay switches to the main canvas, and Update keeps the control widgets in line with
 * the saved ControlMode and handles Escape. Pause, LevelComplete and LevelFailed hide the main
 * canvas, and when they proceed they freeze time and silence the bike sounds. LevelComplete also
 * writes the next level's unlock key, which LevelSelection reads. The reward flow runs
 * ShowRewardPanel, then showRewardedVideoFtn, then GiveRewardOnVideoFinished, and the cancel paths
 * end in LevelFailed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class game_Manager : MonoBehaviour
{
    public GameObject mainCanvas;
    public GameObject RewardCancelPanel;
    public GameObject BirdsSounds;
    public GameObject pauseDialog;
    public GameObject BrakeHandle;
    public GameObject BrakeTilt;
    public GameObject levelCompletePanel;
    public GameObject levelFailedPanel;
    public GameObject MyBicycle;
    BikeControl BikeScript1;
    /// <summary>
    /// Set in Start, so it refers to the current scene's manager only after that Start has run.
    /// </summary>
    public static game_Manager instance;
    public static bool SettingOnce = false;
    /// <summary>
    /// While this is true, LevelFailed does nothing; Timer clears it before reporting a timeout.
    /// </summary>
    public bool completedButWaiting = false;

    public Transform mainPosition, innerCam, leftCam, rightCam;
    public GameObject mainCam,RewardPanel,SettingPanel;

    public static bool isLvlComplete = false;
    public Text loading_text;
    int levelReward;
    int objectsDropped;
    bool
      isLevelComplete = false,
      isLevelFailed = false,
      ispause = false,
      islevelDiscription,
      levelFailedAd;

    int camCount;
    public GameObject HandleControl, ButtonSelector, TiltSelector;

    void Awake()
    {
        // Stops the screen from going to sleep; the setting is global, not per scene.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
    // Use this for initialization
    void Start()
    {
        // Static fields outlive scene loads, so they are reset here, along with the instance
        // flags, each time a gameplay scene starts.
        SettingOnce = false;
        // Play begins on the settings panel with the main canvas hidden, until ActiveGameplay is
        // called.
        SettingPanel.SetActive(true);
        mainCanvas.SetActive(false);
        instance = this;
        isLvlComplete = false;
        isLevelComplete = false;
        isLevelFailed = false;
        ispause = false;
        levelFailedAd = false;
        completedButWaiting = false;
        camCount = 0;
        // The ambient bird sounds follow the music setting; any value other than OFF, including a
        // missing key, turns them on.
        if (PlayerPrefs.GetString("MusicStatus") == "OFF")
        {
            BirdsSounds.SetActive(false);
        }
        else
        {
            BirdsSounds.SetActive(true);
        }
		if(PlayerPrefs.GetInt("remove_ads")!=1){
			AdsManager.Instance.showBanner();
		}
    }
    public void TiltModeActive()
    {
        // The choice is saved at once; Update reads it back every frame, so these brake toggles
        // are also redone on the next frame.
        PlayerPrefs.SetInt("ControlMode", (int)ControlMode.tilt);
        PlayerPrefs.Save();
        BrakeTilt.SetActive(true);
        BrakeHandle.SetActive(false);
    }
    public void HandleModeActive()
    {
        PlayerPrefs.SetInt("ControlMode", (int)ControlMode.touch);
        PlayerPrefs.Save();
        BrakeTilt.SetActive(false);
        BrakeHandle.SetActive(true);
    }
    // Update is called once per frame
    void Update()
    {
        // Applied every frame, so whichever mode was saved last controls which widgets show;
        // values other than touch or tilt leave them as they are.
        if (PlayerPrefs.GetInt("ControlMode") == (int)ControlMode.tilt)
        {
            HandleControl.SetActive(false);
            ButtonSelector.SetActive(false);
            TiltSelector.SetActive(true);
            BrakeTilt.SetActive(true);
            BrakeHandle.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("ControlMode") == (int)ControlMode.touch)
        {
            HandleControl.SetActive(true);
            ButtonSelector.SetActive(true);
            TiltSelector.SetActive(false);
            BrakeTilt.SetActive(false);
            BrakeHandle.SetActive(true);
        }

        // Escape resumes a paused game, and it pauses only while the level is neither won nor
        // lost.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (ispause == true)
            {
                Resume();
            }
            else if (ispause == false && isLevelComplete == false && isLevelFailed == false)
            {
                Pause();
            }

        }

    }
    public void ActiveGameplay()
    {
        SettingPanel.SetActive(false);
        mainCanvas.SetActive(true);
    }

    // pausing game/
    public void Pause()
    {
        
        // The main canvas is hidden on every call, but time is frozen and the dialog shown only
        // when time runs at exactly 1, so a call while time is already frozen shows no dialog.
        mainCanvas.SetActive(false);
        if (Time.timeScale == 1)
        {
            Time.timeScale = 0;

            pauseDialog.SetActive(true);
            BikeCamera.instance.BreathingSound.SetActive(false);
            BikeControl.instance.bikeSounds.LowEngine.volume = 0;
            BikeControl.instance.bikeSounds.HighEngine.volume = 0;
            ispause = true;
        }
		// The ads run on every call when remove_ads is not 1, not only on the first pause.
		if(PlayerPrefs.GetInt("remove_ads")!=1){
			AdsManager.Instance.showBanner();
			AdsManager.Instance.ShowInterstitail();
			AdsManager.Instance.showHeyzapUnityApplovin();
		}
    }
    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.downhillbike&hl=en");
    }
    // Resuming after pausing game/
    public void Resume()
    {

        // Sets time to 1 without checking state; Escape reaches this only while ispause is true.
        Time.timeScale = 1;
        pauseDialog.SetActive(false);
        ispause = false;
        mainCanvas.SetActive(true);
		if(PlayerPrefs.GetInt("remove_ads")!=1){
			AdsManager.Instance.showBanner();
		}
       
    }

    public void ShowRewardPanel()
    {  
        // Returns early if the panel is already open, so repeated calls do not redo the muting or
        // the banner request.
        if(RewardPanel.activeSelf)
        {
            return;
        }
        mainCanvas.SetActive(false);
        RewardPanel.SetActive(true);
        BikeCamera.instance.BreathingSound.SetActive(false);
        BikeControl.instance.bikeSounds.LowEngine.volume = 0;
        BikeControl.instance.bikeSounds.HighEngine.volume = 0;
		if(PlayerPrefs.GetInt("remove_ads")!=1){
			AdsManager.Instance.showBanner();	
		}
    }
    public void GiveRewardOnVideoFinished()
    {
		RewardPanel.SetActive (false);
		mainCanvas.SetActive (true);
        BikeAnimation.instance.GiveReward();
		if(PlayerPrefs.GetInt("remove_ads")!=1){
			AdsManager.Instance.showBanner();
		}
    }
	public void showRewardedVideoFtn(){
		AdsManager.Instance.ShowRewardedUnityADS();
		// Starts the loading text by name; it runs alongside the ad request and does not check the
		// ad's result.
		StartCoroutine("loadingVideo_text");
	}
	/// <summary>
	/// Animates loading_text over 51 loop passes. The counter rises before the checks, so step 1
	/// shows Loading, every third step adds a dot through three cycles, step 37 shows Video Not
	/// Found!, and step 50 clears the text; the steps in between leave the text unchanged.
	/// </summary>
	IEnumerator loadingVideo_text() {
		float frame = 0;
		while (frame <= 50) {
			frame++;
			if (frame == 1) {
				set_loading_text (loading_text, "Loading");
			} else if (frame == 4) {
				set_loading_text (loading_text, "Loading.");
			} else if (frame == 7) {
				set_loading_text (loading_text, "Loading..");
			} else if (frame == 10) {
				set_loading_text (loading_text, "Loading...");
			} else if (frame == 13) {
				set_loading_text (loading_text, "Loading");
			} else if (frame == 16) {
				set_loading_text (loading_text, "Loading.");
			} else if (frame == 19) {
				set_loading_text (loading_text, "Loading..");
			} else if (frame == 22) {
				set_loading_text (loading_text, "Loading...");
			} else if (frame == 25) {
				set_loading_text (loading_text, "Loading");
			} else if (frame == 28) {
				set_loading_text (loading_text, "Loading.");
			} else if (frame == 31) {
				set_loading_text (loading_text, "Loading..");
			} else if (frame == 34) {
				set_loading_text (loading_text, "Loading...");
			} else if (frame == 37) {
				set_loading_text (loading_text, "Video Not Found!");
			}
			else if (frame == 50) {
				set_loading_text (loading_text, string.Empty);
			}
			yield return new WaitForSeconds(0);
		}
		// Stops every coroutine on this component, not only this one.
		StopAllCoroutines ();
	}
	void set_loading_text(Text label , string message){
		// Writes only while the label is active in the hierarchy, so a hidden label keeps its
		// previous text.
		if(label.gameObject.activeInHierarchy){
			label.text = message;
		}
	}
    public void RewardVideoCanceledPanel()
    {
        RewardCancelPanel.SetActive(true);
        mainCanvas.SetActive(false);
        BikeCamera.instance.BreathingSound.SetActive(false);
        BikeControl.instance.bikeSounds.LowEngine.volume = 0;
        BikeControl.instance.bikeSounds.HighEngine.volume = 0;
		if(PlayerPrefs.GetInt("remove_ads")!=1){
			AdsManager.Instance.showBanner();
		}
    }
    public void OkBtnRewardCancel()
    {
		RewardCancelPanel.SetActive (false);
        LevelFailed();
        
        if(PlayerPrefs.GetInt("remove_ads")!=1){
        	AdsManager.Instance.showBanner();
        }
    }
    public void CancelRewardedPanel()
    {
        RewardPanel.SetActive(false);
        // Declining the reward counts as a loss.
        LevelFailed();
        
        if(PlayerPrefs.GetInt("remove_ads")!=1){
        	AdsManager.Instance.showBanner();
        }
    }
    // when level is complete/
    public void LevelComplete()
    {
        // The flag only needs to be true so that Escape stops pausing; unlike LevelFailed, nothing
        // here stops a repeat call from running the whole body again, ads included.
        if (isLevelComplete==false)
        {     
            isLevelComplete = true;
        }
        mainCanvas.SetActive(false);
        Time.timeScale = 0;
        levelCompletePanel.SetActive(true);
        BikeCamera.instance.BreathingSound.SetActive(false);
        BikeControl.instance.bikeSounds.LowEngine.volume = 0;
        BikeControl.instance.bikeSounds.HighEngine.volume = 0;
		// Unlocks the next level by scene name: in scene levelN the key for level N+1 is set to 1,
		// so level4 sets level5. Scene level10, or any other name, unlocks nothing.
		if (Application.loadedLevelName == "level1")
		{
			PlayerPrefs.SetInt("level2", 1);
		}
		else if (Application.loadedLevelName == "level2")
		{
			PlayerPrefs.SetInt("level3", 1);
		}
		else if (Application.loadedLevelName == "level3")
		{
			PlayerPrefs.SetInt("level4", 1);
		}
		else if (Application.loadedLevelName == "level4")
		{
			PlayerPrefs.SetInt("level5", 1);
		}
		else if (Application.loadedLevelName == "level5")
		{
			PlayerPrefs.SetInt("level6", 1);
		}
		else if (Application.loadedLevelName == "level6")
		{
			PlayerPrefs.SetInt("level7", 1);
		}
		else if (Application.loadedLevelName == "level7")
		{
			PlayerPrefs.SetInt("level8", 1);
		}
		else if (Application.loadedLevelName == "level8")
		{
			PlayerPrefs.SetInt("level9", 1);
		}
		else if (Application.loadedLevelName == "level9")
		{
			PlayerPrefs.SetInt("level10", 1);
		}
        if(PlayerPrefs.GetInt("remove_ads")!=1){
			AdsManager.Instance.showBanner();
			AdsManager.Instance.ShowInterstitail();
			AdsManager.Instance.showHeyzapUnityApplovin();
		}

    }
    // when level is failed/
    public void LevelFailed()
    {
        // Runs once per scene: later calls, such as Timer reporting every frame after time runs
        // out, find isLevelFailed already set and do nothing. It is also skipped while
        // completedButWaiting is true.
        if (isLevelFailed == false && completedButWaiting==false)
        {

            isLevelFailed = true;
            mainCanvas.SetActive(false);
            levelFailedPanel.SetActive(true);

            BikeCamera.instance.BreathingSound.SetActive(false);
            BikeControl.instance.bikeSounds.LowEngine.volume = 0;
            BikeControl.instance.bikeSounds.HighEngine.volume = 0;
            Time.timeScale = 0;

            if (PlayerPrefs.GetInt("remove_ads") != 1)
            {
                AdsManager.Instance.showBanner();
					AdsManager.Instance.ShowInterstitail ();
					AdsManager.Instance.showHeyzapUnityApplovin ();
            }
        }


    }

    public void Home()
    {
        SceneManager.LoadScene("MainMenu");
    }

    // Reload Current level/
    public void Reload()
    {
        // Reloads the current scene by build index; time and the static flag are reset because a
        // win, loss or pause leaves time at 0.
        SceneManager.LoadScene(Application.loadedLevel);
        Time.timeScale = 1;
        isLvlComplete = false;
        if (PlayerPrefs.GetInt("remove_ads") != 1)
        {
            AdsManager.Instance.showBanner();
        }
    }

    public void PlayNextLevel()
    {
        // Returns to level selection, whose Start selects the highest unlocked level, including
        // one just unlocked by LevelComplete.
        isLvlComplete = true;
        SceneManager.LoadScene("LevelSelection");
    }

    public void changeCam()
    {
        // Cycles the main camera through four poses, one per call: camCount 0 moves it to
        // innerCam, 1 to rightCam, 2 to leftCam, and 3 back to mainPosition, then wraps to 0.
        if (camCount == 0)
        {
            mainCam.transform.position = innerCam.transform.position;
            mainCam.transform.rotation = innerCam.transform.rotation;
            camCount++;
        }
        else if (camCount == 1)
        {
            mainCam.transform.position = rightCam.transform.position;
            mainCam.transform.rotation = rightCam.transform.rotation;
            camCount++;
        }
        else if (camCount == 2)
        {
            mainCam.transform.position = leftCam.transform.position;
            mainCam.transform.rotation = leftCam.transform.rotation;
            camCount++;
        }
        else if (camCount == 3)
        {
            mainCam.transform.position = mainPosition.transform.position;
            mainCam.transform.rotation = mainPosition.transform.rotation;
            camCount = 0;
        }

    }
}
