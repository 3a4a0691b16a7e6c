/*
 * Drives the level select screen: on start it selects the highest unlocked level, each frame it
 * enables the buttons whose stored unlock key is 1, and a level button records the chosen scene
 * name and shows only that level's highlight. Play goes through DisplayLoading, which shows a
 * loading panel, requests one interstitial ad per app run, and after three seconds has PlayBtn
 * load the scene. The unlock keys "level2" to "level10" are written by game_Manager.LevelComplete
 * and read here from PlayerPrefs, where a missing key reads as 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class LevelSelection : MonoBehaviour
{

    /// <summary>
    /// Scene name that PlayBtn loads; only the LevelNBtn methods set it, and it stays null if none
    /// of them has run.
    /// </summary>
    private string LevelName;
    public GameObject LordingPanel;
    /// <summary>
    /// Per-level highlight objects; every LevelNBtn walks indices 0 to 9, so this array needs at
    /// least ten entries, with index N-1 belonging to level N.
    /// </summary>
    public GameObject[] LevelSelector;

    [Header("Level Buttons")]
    public Button Level1;
    public Button Level2;
    public Button Level3;
    public Button Level4;
    public Button Level5;
    public Button Level6;
    public Button Level7;
    public Button Level8;
    public Button Level9;
    public Button Level10;

    [Header("Glow For SelectedLevel")]
    public Sprite selected;
    public Sprite UnSelected;
    public GameObject l1;
    public GameObject l2;
    public GameObject l3;
    public GameObject l4;
    public GameObject l5;
    public GameObject l6;
    public GameObject l7;
    public GameObject l8;
    public GameObject l9;
    public GameObject l10;

    [Header("Bool\'s")]
    public bool isLording;
    /// <summary>
    /// Static, so it survives scene loads: once it is set, later DisplayLoading calls in the same
    /// run skip the interstitial.
    /// </summary>
    public static bool adShowed;



    // Use this for initialization
    void Start()
    {
        LevelUnlockingMethod();
        // game_Manager leaves time at 0 after a pause, win or loss, so it is reset here; Invoke
        // runs on scaled time, so without this the delayed PlayBtn would never fire.
        Time.timeScale = 1;
        isLording = false;
        LordingPanel.SetActive(false);
		// The banner shows unless the remove_ads key holds exactly 1.
		if(PlayerPrefs.GetInt("remove_ads")!=1){
		AdsManager.Instance.showBanner();
		}
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!isLording)
            {
                LordingBack();
            }
        }

		// Polled every frame, so unlocks show without a reload; each key equal to 1 makes its
		// button clickable and hides the matching lN object, and the first button is never changed
		// here.
		if (PlayerPrefs.GetInt("level2") == 1)
		{
			Level2.GetComponent<Button>().interactable = true;
			l2.SetActive(false);
		}
		if (PlayerPrefs.GetInt("level3") == 1)
		{
			Level3.GetComponent<Button>().interactable = true;
			l3.SetActive(false);
		}
		if (PlayerPrefs.GetInt("level4") == 1)
		{
			Level4.GetComponent<Button>().interactable = true;
			l4.SetActive(false);
		}
		if (PlayerPrefs.GetInt("level5") == 1)
		{
			Level5.GetComponent<Button>().interactable = true;
			l5.SetActive(false);
		}
		if (PlayerPrefs.GetInt("level6") == 1)
		{
			Level6.GetComponent<Button>().interactable = true;
			l6.SetActive(false);
		}
		if (PlayerPrefs.GetInt("level7") == 1)
		{
			Level7.GetComponent<Button>().interactable = true;
			l7.SetActive(false);
		}
		if (PlayerPrefs.GetInt("level8") == 1)
		{
			Level8.GetComponent<Button>().interactable = true;
			l8.SetActive(false);
		}
		if (PlayerPrefs.GetInt("level9") == 1)
		{
			Level9.GetComponent<Button>().interactable = true;
			l9.SetActive(false);
		}
		if (PlayerPrefs.GetInt("level10") == 1)
		{
			Level10.GetComponent<Button>().interactable = true;
			l10.SetActive(false);
		}

    }
    public void Level1Btn()
    {

        LevelName = "level1";
        // Activates only this level's entry and deactivates the other nine; the other LevelNBtn
        // methods do the same with their own index.
        for(int i=0;i<=9;i++)
        {
            if(i==0)
            {
                LevelSelector[i].SetActive(true);
            }
            else
            {
                LevelSelector[i].SetActive(false);
            }
        }
    }
    public void Level2Btn()
    {

        LevelName = "level2";

        for (int i = 0; i <= 9; i++)
        {
            if (i == 1)
            {
                LevelSelector[i].SetActive(true);
            }
            else
            {
                LevelSelector[i].SetActive(false);
            }
        }
    }
    public void Level3Btn()
    {

        LevelName = "level3";
       for (int i = 0; i <= 9; i++)
        {
            if (i == 2)
            {
                LevelSelector[i].SetActive(true);
            }
            else
            {
                LevelSelector[i].SetActive(false);
            }
        }
    }
    public void Level4Btn()
    {

        LevelName = "level4";
    
        for (int i = 0; i <= 9; i++)
        {
            if (i == 3)
            {
                LevelSelector[i].SetActive(true);
            }
            else
            {
                LevelSelector[i].SetActive(false);
            }
        }
    }
    public void Level5Btn()
    {

        LevelName = "level5";

        for (int i = 0; i <= 9; i++)
        {
            if (i == 4)
            {
                LevelSelector[i].SetActive(true);
            }
            else
            {
                LevelSelector[i].SetActive(false);
            }
        }
    }
    public void Level6Btn()
    {

        LevelName = "level6";
        
        for (int i = 0; i <= 9; i++)
        {
            if (i == 5)
            {
                LevelSelector[i].SetActive(true);
            }
            else
            {
                LevelSelector[i].SetActive(false);
            }
        }
    }
    public void Level7Btn()
    {

        LevelName = "level7";

        for (int i = 0; i <= 9; i++)
        {
            if (i == 6)
            {
                LevelSelector[i].SetActive(true);
            }
            else
            {
                LevelSelector[i].SetActive(false);
            }
        }
    }
    public void Level8Btn()
    {

        LevelName = "level8";
        for (int i = 0; i <= 9; i++)
        {
            if (i == 7)
            {
                LevelSelector[i].SetActive(true);
            }
            else
            {
                LevelSelector[i].SetActive(false);
            }
        }
    }
    public void Level9Btn()
    {

        LevelName = "level9";
        for (int i = 0; i <= 9; i++)
        {
            if (i == 8)
            {
                LevelSelector[i].SetActive(true);
            }
            else
            {
                LevelSelector[i].SetActive(false);
            }
        }
    }
    public void Level10Btn()
    {

        LevelName = "level10";
        for (int i = 0; i <= 9; i++)
        {
            if (i == 9)
            {
                LevelSelector[i].SetActive(true);
            }
            else
            {
                LevelSelector[i].SetActive(false);
            }
        }
    }
    public void DisplayLoading()
    {
        LordingPanel.SetActive(true);
        isLording = true;
        // The scene load waits three seconds so the loading panel stays visible; the ad call below
        // is scheduled at one second, so it runs before the load.
        Invoke("PlayBtn", 3f);
		if (!adShowed) {
			Invoke ("invokeAdMethod", 1f);
		}
		if(PlayerPrefs.GetInt("remove_ads")!=1){
			AdsManager.Instance.showBanner();
		}

    }
	public void invokeAdMethod(){
		adShowed = true;
		// The flag is set before the ad is requested, so DisplayLoading schedules this at most
		// once per run.
		AdsManager.Instance.ShowInterstitail();
	}
    /// <summary>
    /// Back navigation used by Escape while not loading; it loads the main menu scene.
    /// </summary>
    public void LordingBack()
    {
        LordingPanel.SetActive(true);
		SceneManager.LoadScene("MainMenu");
    }
    /// <summary>
    /// Picks the starting selection: level 1 when its key is 0 or missing, then every unlocked
    /// level in turn, so the last call wins. Example: with level2 and level3 set to 1, it runs
    /// Level1Btn, Level2Btn and Level3Btn, which leaves index 2 highlighted and LevelName "level3".
    /// If level1 holds a non-zero value and no later level is unlocked, no level is selected.
    /// </summary>
    void LevelUnlockingMethod()
    {
        if (PlayerPrefs.GetInt("level1") == 0)
        {
            Level1Btn();
        }
        
         if (PlayerPrefs.GetInt("level2") == 1)
    	  {
    		Level2Btn();
    	  }
        if (PlayerPrefs.GetInt("level3") == 1)
        {
            Level3Btn();
        }
        if (PlayerPrefs.GetInt("level4") == 1)
        {
            Level4Btn();
        }
        if (PlayerPrefs.GetInt("level5") == 1)
        {
            Level5Btn();
        }
        if (PlayerPrefs.GetInt("level6") == 1)
        {
            Level6Btn();
        }
        if (PlayerPrefs.GetInt("level7") == 1)
        {
            Level7Btn();
        }
        if (PlayerPrefs.GetInt("level8") == 1)
        {
            Level8Btn();
        }
        if (PlayerPrefs.GetInt("level9") == 1)
        {
            Level9Btn();
        }
        if (PlayerPrefs.GetInt("level10") == 1)
        {
            Level10Btn();
        }
    }
    public void PlayBtn()
    {

        // Each case loads the scene whose name equals LevelName; any other value, including null,
        // falls to default and loads nothing, but the banner check below still runs.
        switch (LevelName)
        {
            case "level1":
                SceneManager.LoadScene("level1");
                break;

            case "level2":
                SceneManager.LoadScene("level2");
                break;

            case "level3":
                SceneManager.LoadScene("level3");
                break;

            case "level4":
                SceneManager.LoadScene("level4");
                break;

            case "level5":
                SceneManager.LoadScene("level5");
                break;

            case "level6":
                SceneManager.LoadScene("level6");
                break;

            case "level7":
                SceneManager.LoadScene("level7");
                break;

            case "level8":
                SceneManager.LoadScene("level8");
                break;

            case "level9":
                SceneManager.LoadScene("level9");
                break;
            case "level10":
                SceneManager.LoadScene("level10");
                break;
            default:
                break;
        }
		if(PlayerPrefs.GetInt("remove_ads")!=1){
			AdsManager.Instance.showBanner();
		}
		
    }
}
