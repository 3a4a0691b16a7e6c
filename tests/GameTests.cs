/*
 * Drives the game end to end through its text console: each test starts a fresh run, sends
 * commands as strings, and checks either the captured console output or the state of scene objects
 * and stored preferences. The constructor redirects console output, resets static game state and
 * starts the game, saving the start-up text. Run clears the buffer so each call returns only what
 * its own commands printed. Level enters gameplay, and the small helpers look up scripts and
 * objects by name.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine is static: one test at a time, each a new run of the game.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a new instance, so the constructor below runs once per test, before its body.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Used as a regex alternation with DoesNotMatch, so one assertion shows that no ad network
    /// printed anything at all.
    /// </summary>
    const string Ads = "AdMob|Unity Ads|AdColony|Heyzap|AppLovin";
    readonly StringWriter output = new StringWriter();
    /// <summary>
    /// Snapshot of everything Game.Start printed, kept apart from the buffer that Run clears.
    /// </summary>
    readonly string started;

    public GameTests()
    {
        Console.SetOut(output);
        // A new empty temp file per test keeps stored keys from leaking between tests.
        // CompletingALevelUnlocksOnlyTheNextAndLevel10None relies on this, because it expects
        // exactly one level key to exist.
        Environment.SetEnvironmentVariable("PLAYERPREFS", Path.GetTempFileName());
        // These static fields outlive a test instance, so they are reset before Game.Start. The ad
        // test expects network setup lines at start-up, and the level selection test expects its
        // first loading screen to show an interstitial.
        adInitialize.initializeOnce = true;
        LevelSelection.adShowed = false;
        Game.Start();
        started = output.ToString();
    }

    string Run(params string[] commands)
    {
        // Clearing first makes the returned string hold only these commands' output, so
        // DoesNotContain checks cannot match text from earlier steps.
        output.GetStringBuilder().Clear();
        foreach (var command in commands)
            Game.Command(command);
        return output.ToString();
    }

    /// <summary>
    /// Defaults to level1, the level whose completion must unlock level2 in
    /// FinishCompletesTheLevelAndUnlocksTheNext.
    /// </summary>
    void Level(string name = "level1")
    {
        SceneManager.LoadScene(name);
        Engine.Frame();
        Run("ActiveGameplay");
    }

    /// <summary>
    /// Searches every live engine object and returns the first component of type T. First throws
    /// InvalidOperationException when no object carries one.
    /// </summary>
    static T Script<T>() => Engine.Objects.Select(o => o.GetComponent<T>()).First(s => s != null);
    /// <summary>
    /// Shown needs the object and all its parents active, while SelfActive checks only the object's
    /// own flag, which still holds when a parent panel is hidden.
    /// </summary>
    static bool Shown(string name) => Game.Find(name).activeInHierarchy;
    static bool SelfActive(string name) => Game.Find(name).activeSelf;

    /// <summary>
    /// Escape closes whichever dialog is open and, from the bare menu, opens the quit dialog; that
    /// is why "escape", "Yes" quits. Play still loads level selection afterwards.
    /// </summary>
    [Fact]
    public void MainMenuOpensSettingsQuitDialogAndLevelSelection()
    {
        Run("WaitforLoad", "Setting");
        Assert.True(Shown("settingDialog") && !Shown("MainMenu"));
        Run("escape");
        Assert.True(!Shown("settingDialog") && Shown("MainMenu"));
        Run("Exit");
        Assert.True(Shown("closeDialog"));
        Run("escape");
        Assert.True(!Shown("closeDialog") && Shown("MainMenu"));
        Run("escape", "Yes");
        Assert.True(Engine.HasQuit);
        Assert.Contains("scene: LevelSelection", Run("Play"));
    }

    /// <summary>
    /// Consent hides the menu until accepted. The second Game.Start in the same test reuses the
    /// same preferences file, so the consent is not shown again.
    /// </summary>
    [Fact]
    public void PrivacyConsentShowsOnceAndIsRemembered()
    {
        Assert.True(Shown("Privacy") && !Shown("Menu"));
        Run("WaitforLoad");
        Assert.True(!Shown("Privacy") && Shown("Menu"));
        Assert.Contains("open: https://www.examplestudio.com/privacy-policy", Run("PolicyLink", "quit"));
        Game.Start();
        Assert.True(!Shown("Privacy") && Shown("Menu"));
    }

    /// <summary>
    /// The menu stores the choice as "Accelerometer" or "buttons". Inside a level the same commands
    /// switch between the tilt widgets and the on-screen handle and brake.
    /// </summary>
    [Fact]
    public void ControlModeSwitchesSelectorsAndWidgets()
    {
        Run("WaitforLoad", "TiltModeActive", "UseAccelerometer");
        Assert.True(SelfActive("TiltSelector") && !SelfActive("ButtonSelector") && SelfActive("TiltSelected"));
        Assert.Equal("Accelerometer", PlayerPrefs.GetString("ControlType"));
        Run("HandleModeActive", "UseButtons");
        Assert.True(!SelfActive("TiltSelector") && SelfActive("ButtonSelector") && SelfActive("ButtonSelected"));
        Assert.Equal("buttons", PlayerPrefs.GetString("ControlType"));
        Level();
        Run("TiltModeActive");
        Assert.True(Shown("TiltSelector") && Shown("BrakeTilt") && !Shown("HandleControl") && !Shown("BrakeHandle"));
        Run("HandleModeActive");
        Assert.True(!Shown("TiltSelector") && !Shown("BrakeTilt") && Shown("HandleControl") && Shown("BrakeHandle"));
    }

    /// <summary>
    /// The rate button in a level is checked separately because it carries its own address.
    /// </summary>
    [Fact]
    public void LinksOpenTheirAddresses()
    {
        var links = Run("Share", "More", "RateUs");
        Assert.Contains("share: Mountain Bicycle Race https://play.google.com/store/apps/details?id=com.examplestudio.downhill.bike", links);
        Assert.Contains("open: https://play.google.com/store/apps/developer?id=ExampleStudio", links);
        Assert.Contains("open: https://play.google.com/store/apps/details?id=com.examplestudio.downhill.bike&hl=en", links);
        Level();
        Assert.Contains("open: https://play.google.com/store/apps/details?id=com.example.downhillbike&hl=en", Run("RateUs"));
    }

    /// <summary>
    /// One MusicChange and one SoundChange turn each from its default on state to OFF, covering the
    /// stored string, the button sprite and the mute flag. Vibration starts on: the first change
    /// hides its selector without vibrating, and the second turns it back on and vibrates.
    /// </summary>
    [Fact]
    public void OptionsToggleAndAreStored()
    {
        var options = Script<audio>();
        Run("MusicChange", "SoundChange");
        Assert.Equal(("OFF", "OFF"), (PlayerPrefs.GetString("MusicStatus"), PlayerPrefs.GetString("SoundStatus")));
        Assert.Equal(("MusicOff", "SoundOff"), (options.musicButton.image.sprite.name, options.soundButton.image.sprite.name));
        Assert.True(options.MusicAudio.mute);
        Assert.DoesNotContain("vibrate", Run("VibrationChange"));
        Assert.False(SelfActive("VibrationSelector"));
        Assert.Contains("vibrate", Run("VibrationChange"));
        Run("MusicChange");
        Assert.Equal("MusicOn", options.musicButton.image.sprite.name);
        Assert.False(options.MusicAudio.mute);
    }

    /// <summary>
    /// A stored value that is neither on nor off is left unchanged, and the button keeps its on
    /// sprite.
    /// </summary>
    [Fact]
    public void OptionToggleLeavesAnUnknownStoredValueAlone()
    {
        PlayerPrefs.SetString("MusicStatus", "LOUD");
        Run("MusicChange");
        Assert.Equal("LOUD", PlayerPrefs.GetString("MusicStatus"));
        Assert.Equal("MusicOn", Script<audio>().musicButton.image.sprite.name);
    }

    /// <summary>
    /// The menu plays the sound once at start and not again within 12 seconds. In a level it plays
    /// after 1 second and then every 10 seconds: none at 10.5 seconds, one at 11. With SoundStatus
    /// OFF it still plays, but marked muted.
    /// </summary>
    [Fact]
    public void SoundsPlayMutedByTheSettingAndRepeatInLevels()
    {
        Assert.Contains("sound: Sounds", started);
        Assert.DoesNotContain("sound", Run("wait 12"));
        PlayerPrefs.SetString("SoundStatus", "OFF");
        Level();
        Assert.Contains("sound: Sounds (muted)", Run("wait 1"));
        Assert.DoesNotContain("sound", Run("wait 9.5"));
        Assert.Contains("sound: Sounds (muted)", Run("wait 0.5"));
    }

    /// <summary>
    /// With level2 and level3 unlocked, both buttons work, the lock icon "l3" is hidden and the
    /// selector starts on level 3, the highest unlocked. Level 4 stays locked with "l4" shown.
    /// </summary>
    [Fact]
    public void LevelSelectionUnlocksSelectsAndLoads()
    {
        PlayerPrefs.SetInt("level2", 1);
        PlayerPrefs.SetInt("level3", 1);
        Run("Play");
        var selection = Script<LevelSelection>();
        Assert.True(selection.Level2.interactable && selection.Level3.interactable && !Shown("l3") && Shown("LevelSelector3") && !Shown("LevelSelector1"));
        Assert.True(!selection.Level4.interactable && Shown("l4"));
        Run("Level2Btn");
        Assert.True(Shown("LevelSelector2") && !Shown("LevelSelector3"));
        // Escape is ignored while loading. The interstitial appears within 1 second and the scene
        // changes by 3 seconds. A second loading screen shows no interstitial.
        var loading = Run("DisplayLoading", "escape", "wait 1");
        Assert.True(Shown("LordingPanel"));
        Assert.DoesNotContain("scene: MainMenu", loading);
        Assert.Contains("AdMob interstitial admob-interstitial: shown", loading);
        Assert.Contains("scene: level2", Run("wait 2"));
        Run("PlayNextLevel", "DisplayLoading");
        Assert.DoesNotContain("interstitial admob-interstitial: shown", Run("wait 4"));
        Run("PlayNextLevel");
        Assert.Contains("scene: MainMenu", Run("escape"));
    }

    /// <summary>
    /// Pause sets timeScale to 0 and escape resumes. Each changeCam moves the main camera to the
    /// next view in the order inner, right, left, then back to the main position.
    /// </summary>
    [Fact]
    public void LevelFlowPausesResumesReloadsAndCyclesCameras()
    {
        Level("level3");
        Assert.True(!Shown("SettingPanel") && Shown("mainCanvas"));
        Run("Pause");
        Assert.True(Time.timeScale == 0 && Shown("pauseDialog"));
        Run("escape");
        Assert.True(Time.timeScale == 1 && !Shown("pauseDialog") && Shown("mainCanvas"));
        var manager = Script<game_Manager>();
        foreach (var view in new[] { manager.innerCam, manager.rightCam, manager.leftCam, manager.mainPosition })
        {
            Run("changeCam");
            Assert.Equal(view.position, manager.mainCam.transform.position);
        }
        // Reload reloads the current level. From level3, PlayNextLevel returns to level selection.
        Assert.Contains("scene: level3", Run("Reload"));
        Assert.Contains("scene: LevelSelection", Run("PlayNextLevel"));
        Level();
        Assert.Contains("scene: MainMenu", Run("Home"));
    }

    /// <summary>
    /// Finishing freezes time, shows the complete panel and stores 1 under the next level's key.
    /// </summary>
    [Fact]
    public void FinishCompletesTheLevelAndUnlocksTheNext()
    {
        Level();
        Run("finish");
        Assert.True(Shown("levelCompletePanel") && Time.timeScale == 0);
        Assert.Equal(1, PlayerPrefs.GetInt("level2"));
    }

    /// <summary>
    /// Over keys level1 to level11, only level6 is set: finishing level5 unlocks level6, and
    /// finishing level10 writes no key.
    /// </summary>
    [Fact]
    public void CompletingALevelUnlocksOnlyTheNextAndLevel10None()
    {
        Level("level5");
        Run("finish");
        Level("level10");
        Run("finish");
        Assert.Equal(new[] { 6 }, Enumerable.Range(1, 11).Where(i => PlayerPrefs.HasKey("level" + i)));
    }

    /// <summary>
    /// The first fall shows an interstitial and the failed panel. Later falls and crashes print no
    /// ad output. After a reload, a crash shows the panel only after a 1 second delay. Letting 121
    /// seconds pass also fails the level.
    /// </summary>
    [Fact]
    public void FallingCrashingAndTimeOutFailTheLevelOnce()
    {
        Level();
        Assert.Contains("interstitial admob-interstitial: shown", Run("fall"));
        Assert.True(Shown("levelFailedPanel") && Time.timeScale == 0);
        Assert.DoesNotMatch(Ads, Run("fall", "crash", "wait 2"));
        Run("Reload", "crash");
        Assert.False(Shown("levelFailedPanel"));
        Run("wait 1");
        Assert.True(Shown("levelFailedPanel"));
        Run("Reload", "wait 121");
        Assert.True(Shown("levelFailedPanel"));
    }

    /// <summary>
    /// The 3 seconds spent before the level are not counted. After 65 seconds in the level the
    /// display reads 00:54, the 5 paused seconds leave it unchanged, and 60 more seconds take it to
    /// 00:00, where it stays.
    /// </summary>
    [Fact]
    public void CountdownShowsTimeLeftStopsWhilePausedAndAtZero()
    {
        Run("wait 3");
        Level();
        var timer = Script<Timer>();
        Run("wait 65");
        Assert.Equal(("00", "54"), (timer.mins.text, timer.secs.text));
        Run("Pause", "wait 5", "Resume");
        Assert.Equal(("00", "54"), (timer.mins.text, timer.secs.text));
        Run("wait 60");
        Assert.Equal(("00", "00"), (timer.mins.text, timer.secs.text));
    }

    /// <summary>
    /// Opening the reward panel hides the breathing sound and silences the low engine sound. One
    /// request prints exactly one "shown" line, then closes the panel and restores both engine
    /// volumes to 1.
    /// </summary>
    [Fact]
    public void RewardedVideoGivesOneSecondChance()
    {
        Level();
        Run("ShowRewardPanel");
        var sounds = BikeControl.instance.bikeSounds;
        Assert.True(Shown("RewardPanel") && !Shown("BreathingSound") && sounds.LowEngine.volume == 0);
        Assert.Single(Regex.Matches(Run("showRewardedVideoFtn"), "rewardedVideo: shown"));
        Assert.True(!Shown("RewardPanel") && Shown("mainCanvas") && Shown("BreathingSound"));
        Assert.Equal((1f, 1f), (sounds.LowEngine.volume, sounds.HighEngine.volume));
    }

    /// <summary>
    /// A skipped video opens the cancel panel, whose text changes from "Loading" to "Video Not
    /// Found!" within 2.25 seconds. Confirming it fails the level, and so does refusing the reward
    /// panel.
    /// </summary>
    [Fact]
    public void SkippedOrRefusedRewardedVideoFailsTheLevel()
    {
        Level();
        Run("ShowRewardPanel", "skip", "showRewardedVideoFtn");
        Assert.True(Shown("RewardCancelPanel") && !Shown("BreathingSound"));
        Assert.Equal("Loading", Script<game_Manager>().loading_text.text);
        Run("wait 2.25");
        Assert.Equal("Video Not Found!", Script<game_Manager>().loading_text.text);
        Run("OkBtnRewardCancel");
        Assert.True(!Shown("RewardCancelPanel") && Shown("levelFailedPanel"));
        Level();
        Run("ShowRewardPanel", "CancelRewardedPanel");
        Assert.True(!Shown("RewardPanel") && Shown("levelFailedPanel"));
    }

    [Fact]
    public void AdInitializeSetsUpEveryNetworkOnceARunAndButtonsReachThem()
    {
        foreach (var line in new[] { "AdMob banner admob-banner 320x50 at TopLeft: loaded", "AdMob interstitial admob-interstitial: loaded",
            "Unity Ads unity-game: initialised", "Heyzap heyzap-publisher: started", "AppLovin YOUR_APPLOVIN_SDK_KEY: initialised",
            "AdColony interstitial adcolony-zone: received", "AdMob native admob-native-small 280x80 at Bottom: loaded",
            "AdMob native admob-native-medium 280x132 at Center: loaded", "AdMob native admob-native-large 280x250 at Center: loaded",
            "AppLovin rewarded video YOUR_APPLOVIN_SDK_KEY: loaded" })
            Assert.Contains(line, started);
        // Returning to the menu prints no "loaded" line, so setup happens only once per run.
        Assert.DoesNotContain("loaded", Run("Play", "escape"));
        foreach (var (button, line) in new[] {
            ("showAdmobBanner", "AdMob banner admob-banner 320x50 at TopLeft: shown"), ("hideAdmobBanner", "admob-banner 320x50 at TopLeft: hidden"),
            ("showAdmobInterstitial", "AdMob interstitial admob-interstitial: shown"), ("requestAdmobRewarded", "AdMob rewarded video admob-rewarded: loaded"),
            ("showAdmobRewarded", "AdMob rewarded video admob-rewarded: shown"), ("showSmallNativeAd", "admob-native-small 280x80 at Bottom: shown"),
            ("hideSmallNativeAd", "admob-native-small 280x80 at Bottom: hidden"), ("showmediumNativeAd", "admob-native-medium 280x132 at Center: shown"),
            ("hideMediumNativeAd", "admob-native-medium 280x132 at Center: hidden"), ("showlargeNativeAd", "admob-native-large 280x250 at Center: shown"),
            ("hideLargeNativeAd", "admob-native-large 280x250 at Center: hidden"), ("showUnityAD", "Unity Ads unity-game video: shown"),
            ("showApplovin", "AppLovin interstitial YOUR_APPLOVIN_SDK_KEY: shown"), ("loadApplovin", "AppLovin interstitial YOUR_APPLOVIN_SDK_KEY: loaded"),
            ("showRewardedApplovin", "AppLovin rewarded video YOUR_APPLOVIN_SDK_KEY: shown"), ("showHeyzap", "Heyzap interstitial heyzap-publisher: shown"),
            ("showTestSuite", "Heyzap test suite heyzap-publisher: shown"), ("adcolonyShow", "AdColony interstitial adcolony-zone: shown") })
            Assert.Contains(line, Run(button));
    }

    /// <summary>
    /// Pausing shows a banner and two interstitials. Once remove_ads is 1, no command in a level or
    /// the menus prints any ad output.
    /// </summary>
    [Fact]
    public void LevelShowsAdsUnlessRemoved()
    {
        Level();
        var paused = Run("Pause");
        Assert.Contains("AdMob banner admob-banner 320x50 at TopLeft: shown", paused);
        Assert.Contains("AdMob interstitial admob-interstitial: shown", paused);
        Assert.Contains("Heyzap interstitial heyzap-publisher: shown", paused);
        PlayerPrefs.SetInt("remove_ads", 1);
        Assert.DoesNotMatch(Ads, Run("Resume", "ShowRewardPanel", "CancelRewardedPanel", "Reload", "Pause", "fall"));
        Assert.DoesNotContain("AdMob banner", Run("Home", "Setting", "SettingBack", "Exit", "No", "Play"));
    }

    /// <summary>
    /// Each interstitial shown is followed by a new load: two shows print two shown and two loaded
    /// lines. Re-initialising one network after another makes a pause fall through to the next
    /// network in turn.
    /// </summary>
    [Fact]
    public void InterstitialsShowWhenLoadedAndFallBackAcrossNetworks()
    {
        var twice = Run("showAdmobInterstitial", "showAdmobInterstitial");
        Assert.Equal(2, Regex.Matches(twice, "admob-interstitial: shown").Count);
        Assert.Equal(2, Regex.Matches(twice, "admob-interstitial: loaded").Count);
        AdsManager.Instance.initAdmobInterstitial("");
        Assert.DoesNotContain("shown", Run("showAdmobInterstitial"));
        AdsManager.Instance.InitHeyzap("");
        Level();
        Assert.Contains("Unity Ads unity-game video: shown", Run("Pause"));
        AdsManager.Instance.InitUnityadd("");
        Assert.Contains("AppLovin interstitial YOUR_APPLOVIN_SDK_KEY: shown", Run("Resume", "Pause"));
    }

    /// <summary>
    /// Re-enabling the effect leaves emission off until one engine frame has run. With
    /// OnlyDeactivate set, the effect is only deactivated after 2 seconds and stays among the
    /// engine objects. With the default in a fresh level, it is gone entirely.
    /// </summary>
    [Fact]
    public void ParticleEffectRestartsEmissionAndGoesWhenDead()
    {
        Level();
        var effect = Game.Find("Effect");
        var particles = effect.GetComponent<ParticleSystem>();
        effect.SetActive(false);
        effect.SetActive(true);
        Assert.False(particles.enableEmission);
        Engine.Frame();
        Assert.True(particles.enableEmission && particles.IsAlive(true));
        effect.GetComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
        Run("wait 2");
        Assert.False(effect.activeSelf);
        Assert.Contains(effect, Engine.Objects);
        Level();
        Run("wait 2");
        Assert.Null(Game.Find("Effect"));
    }
}
