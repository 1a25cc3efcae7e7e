/*
 * Drives the menu scene through the inherited Run commands (waits, clicks on named objects, typing
 * into numbered fields, key chords, presses of drawn GUI buttons) and then reads scene names,
 * object activity, texts, drawn labels, PlayerPrefs and the audio log. The tests cover the logo
 * timing, accounts and the local or online save choice, and the login, achievements, leaderboard
 * and secret-menu windows. They also cover the missions list, the loading bar, random map
 * settings, graphics quality, full screen, balance, music and quitting. Most tests begin with
 * ToMenu, and several create an account with Account first to see what a logged-in user gets.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void LogoOpensTheMenuAfterThreeSeconds()
    {
        // The change of scene falls between 2.9 and 3.1 seconds: 2.9 seconds still shows the logo,
        // and 0.2 more passes the three-second mark.
        Run("wait 2.9");
        Assert.Equal("Logo", Scene);
        Run("wait 0.2");
        Assert.Equal("MenuLevel", Scene);
    }

    [Fact]
    public void GreetingNamesTheUserAndAutoLoginKeepsTheSession()
    {
        ToMenu();
        Assert.Equal("Welcome, stranger", Text("Greeting"));
        Account("ann@x", "Ann");
        Run("");
        Assert.Equal("Welcome, Ann", Text("Greeting"));
        // The in-memory user is replaced by a blank one before the reload, so the greeting can
        // still name Ann only if the menu restores the session on its own.
        Idnet.User.Current = new Idnet.User();
        Load("MenuLevel");
        Assert.Equal("Welcome, Ann", Text("Greeting"));
    }

    [Fact]
    public void SiteLockShowsTheBlacklistedPanel()
    {
        // Only the logo wait runs here, with no account and no click, and the blacklisted state is
        // expected straight after it.
        Run("wait 3.1");
        Assert.True(Idnet.I.IsBlacklisted);
        Assert.True(Active("BlacklistedPanel"));
    }

    [Fact]
    public void SaveChoiceLocalLogsOutAndOnlineNeedsALogin()
    {
        // Straight after the logo, the save choice is shown in place of the main menu.
        Run("wait 3.1");
        Assert.True(Active("Saves"));
        Assert.False(Active("MainMenu"));
        Account("ann@x", "Ann");
        // Choosing local saves logs out the account that was created just before.
        Run("click LocalSaveBtn");
        Assert.False(Active("Saves"));
        Assert.True(Active("MainMenu"));
        Assert.False(Idnet.User.LoggedIn());

        // After the reload the online label asks for a login, and logging in through the drawn
        // window (fields 1 and 2, then Login) turns it into the greeting. The save choice stays
        // open until the online button is clicked a second time.
        Load("MenuLevel");
        Assert.Equal("Please login", Text("OnlineSaveText"));
        Run("click OnlineSaveBtn", "type 1 ann@x", "type 2 pw", "gui Login");
        Assert.Equal("Welcome, Ann", Text("OnlineSaveText"));
        Assert.True(Active("Saves"));
        Run("click OnlineSaveBtn");
        Assert.True(Active("MainMenu"));
        Assert.Equal(Idnet.GameMode.OnlineSave, Idnet.I.CurrentMode);
        // Once online saving is chosen, a reload goes straight to the main menu without asking
        // again.
        Load("MenuLevel");
        Assert.False(Active("Saves"));
        Assert.True(Active("MainMenu"));
    }

    [Fact]
    public void LoginAndRegisterWindowsFromTheMenu()
    {
        ToMenu();
        Run("click LoginBtn");
        Assert.True(Drawn("Login on Random Dungeon"));
        // Capitals typed into a field are no shortcuts.
        Run("gui Create an Account", "type 1 bob@x", "type 2 Bob", "type 3 pw", "key shift+P", "key shift+L");
        Assert.True(Drawn("Register"));
        Run("gui Register", "");
        Assert.Equal("Welcome, Bob", Text("Greeting"));
        Assert.False(Active("LoginBtn"));
        Assert.False(Check.OpenPanel);
        Assert.Empty(Engine.DrawList);

        // Shift+L logs Bob out, as the overlay test also shows, and the login window is drawn
        // again afterwards, so the wrong password is tried on a fresh login and leaves the user
        // logged out with the window still open.
        Run("key shift+L", "key shift+P", "type 1 bob@x", "type 2 nope", "gui Login");
        Assert.False(Idnet.User.LoggedIn());
        Assert.True(Drawn("Wrong password"));
        Assert.True(Drawn("Login on Random Dungeon"));
    }

    [Fact]
    public void AchievementsWindowListsTheAchievementsAndCloses()
    {
        ToMenu();
        Account("ann@x", "Ann");
        Run("click AchievementsBtn");
        Assert.True(Drawn("Achievements"));
        Assert.True(Drawn("Hunter"));
        Assert.True(Drawn("Explorer"));
        Assert.True(Drawn("No Achievements unlocked. "));
        Assert.True(Check.OpenPanel);
        Run("gui CloseButton");
        Assert.False(Check.OpenPanel);
        Assert.Empty(Engine.DrawList);
    }

    [Fact]
    public void LeaderboardShowsScoresBestFirstWithModesAndPages()
    {
        ToMenu();
        Account("ann@x", "Ann");
        // Ann posts 10, 20, … 110 and Bob posts 500, twelve scores in all, so Bob ranks above Ann,
        // rank 10 is on the first page and rank 12 (Ann's 10) is on the second.
        for (int i = 1; i <= 11; i++) Idnet.I.PostHighscore(i * 10, "LEADERBOARD");
        Account("bob@x", "Bob");
        Idnet.I.PostHighscore(500, "LEADERBOARD");
        Run("click LeaderboardBtn");
        var labels = Engine.DrawList.Select(i => i.Text).ToList();
        Assert.True(labels.IndexOf("Bob") < labels.IndexOf("Ann"));
        // The personal best is the one for the account created last, Bob's 500.
        Assert.Contains("<color=grey>Personal best:</color><color=#335EA7> 500</color>", labels);
        Assert.Contains("<color=grey>10.</color>", labels);
        Run("gui RightArrow");
        Assert.Equal(2, Idnet.I.LeaderboardPage);
        Assert.True(Drawn("<color=grey>12.</color>"));
        Assert.True(Drawn("10"));
        // Switching the mode puts the page back to 1.
        Run("gui Today");
        Assert.Equal(Idnet.LeaderboardMode.Today, Idnet.I.LeaderboardModeValue);
        Assert.Equal(1, Idnet.I.LeaderboardPage);
        Assert.Equal(10, Idnet.I.Highscores.Count);
    }

    [Fact]
    public void OverlayShortcutsOpenProfileLogoutAndTheSecretMenu()
    {
        ToMenu();
        Account("ann@x", "Ann");
        Run("key shift+P");
        Assert.True(Drawn("PROFILE"));
        Run("gui LOGOUT");
        Assert.False(Idnet.User.LoggedIn());
        // 0.4 seconds after logging out, the overlay has nothing left to draw.
        Run("wait 0.4");
        Assert.Empty(Engine.DrawList);

        // A second account is logged out by Shift+L directly, without opening any window first.
        Account("ann@x2", "Ann");
        Run("key shift+L");
        Assert.False(Idnet.User.LoggedIn());

        // The chord is pressed again before each later entry of the secret menu.
        Run("key ctrl+alt+shift+A");
        Assert.True(Drawn("Secret Menu"));
        Run("gui Achievements");
        Assert.True(Drawn("Hunter"));
        Run("key ctrl+alt+shift+A", "gui Leaderboard");
        Assert.True(Drawn("Register to submit"));
        PlayerPrefs.SetInt("Kept", 1);
        // Clearing the cache also wipes PlayerPrefs, so a key set just before reads as 0, the
        // default for a missing key.
        Run("key ctrl+alt+shift+A", "gui Clear Unity's Cache");
        Assert.Equal(0, PlayerPrefs.GetInt("Kept"));
    }

    [Fact]
    public void MissionsListShowsTheUnlockedMissionsAndStartsOne()
    {
        // With two missions unlocked, mission 2 is the current one. Its start button shows,
        // mission 1's start button does not, and mission 3 stays locked.
        PlayerPrefs.SetInt("UnlockLevelCount", 2);
        ToMenu();
        Run("click StartBtn", "");
        Assert.False(Active("MainMenu"));
        Assert.Equal("2", Text("Mission2Text"));
        Assert.False(Active("Mission1Start"));
        Assert.True(Active("Mission2Start"));
        Assert.True(Active("Mission3Lock"));
        Assert.False(Active("Mission2Lock"));
        Run("click BackBtn");
        Assert.True(Active("MainMenu"));
        Assert.False(Active("MissionsChoseCamera"));
        Run("click StartBtn", "", "click Mission2Start");
        Assert.Equal("Mission2", Scene);

        // A list enabled before the database's Start already has the count.
        SceneManager.LoadScene("MenuLevel");
        Run("");
        Find("MissionsChoseCamera").SetActive(true);
        Run("");
        Assert.True(Active("Mission2Start"));
    }

    [Fact]
    public void PlayFillsTheLoadingBarClicksAndLoadsTheMission()
    {
        ToMenu();
        Run("click PlayBtn");
        Assert.True(Active("LoadingPanel"));
        // At 2.1 seconds the bar is at 0.4, and by 4.1 seconds it is full. The click sound comes
        // within the next second, and the mission loads in the one after.
        Run("wait 2.1");
        Assert.Equal(0.4f, Find("LoadingBar").GetComponent<UnityEngine.UI.Image>().fillAmount, 3);
        Run("wait 2");
        Assert.Equal(1f, Find("LoadingBar").GetComponent<UnityEngine.UI.Image>().fillAmount, 3);
        log.GetStringBuilder().Clear();
        Run("wait 1");
        Assert.Contains("PlayOneShot Click", log.ToString());
        Run("wait 1");
        Assert.Equal("Mission1", Scene);

        // Local save followed by New Game also leads to the loading panel.
        Load("MenuLevel");
        Run("click LocalSaveBtn", "click NewGameBtn");
        Assert.True(Active("LoadingPanel"));
    }

    [Fact]
    public void RandomMapTogglesSetTheRuntimeSettings()
    {
        ToMenu();
        Run("click RandomMapBtn");
        var settings = RuntimeDataBase.RuntimeDataBaseManager;
        Assert.Equal((DifficultConfig.Easy, 1, RuntimeWeatherConfig.None, RuntimeTerrainConfig.Normal),
            (settings.Difficult, settings.DunLevel, settings.RuntimeWeather, settings.RuntimeTerrain));
        // Each click picks one option in its group; WinterToggle gives Snow terrain, and
        // Size3Toggle sets DunLevel to 3.
        Run("click HardToggle", "click Size3Toggle", "click RainToggle", "click WinterToggle");
        Assert.Equal((DifficultConfig.Hard, 3, RuntimeWeatherConfig.Rain, RuntimeTerrainConfig.Snow),
            (settings.Difficult, settings.DunLevel, settings.RuntimeWeather, settings.RuntimeTerrain));
        var difficulties = new[] { "EasyToggle", "NormalToggle", "HardToggle" };
        Assert.Equal(new[] { "HardToggle" }, difficulties.Where(On));
        // The choice that is on stays on when clicked again, and still writes its value.
        Run("click HardToggle");
        Assert.Equal(new[] { "HardToggle" }, difficulties.Where(On));
        Assert.Equal(DifficultConfig.Hard, settings.Difficult);
        // The toggle turned off writes first, then the one turned on.
        Run("click EasyToggle");
        Assert.Equal(DifficultConfig.Easy, settings.Difficult);
        Assert.Equal(new[] { "EasyToggle" }, difficulties.Where(On));
        Run("click RandomMapCloseBtn");
        Assert.False(Active("RandomMapPanel"));
    }

    /// <summary>
    /// Reads a toggle's state by object name, which lets Where list the difficulty toggles that are
    /// on.
    /// </summary>
    static bool On(string toggle) => Find(toggle).GetComponent<UnityEngine.UI.Toggle>().isOn;

    [Fact]
    public void GenerateUnlocksAchievementEightShowsTheWaitingPanelAndLoadsTheMap()
    {
        ToMenu();
        Run("click RandomMapBtn");
        // The generate button's handler is called directly with no event data. The waiting panel
        // and Achiv8 are set before any further command, and the scene changes after one more.
        Find("GenerateBtn").GetComponent<PressHandler>().OnPointerDown(null);
        Assert.True(Active("WaitingPanel"));
        Assert.Equal(1, PlayerPrefs.GetInt("Achiv8"));
        Run("");
        Assert.Equal("RandomMap", Scene);
    }

    [Fact]
    public void GraphicsQualityFastOrGood()
    {
        ToMenu();
        Run("click SettingsBtn");
        Assert.True(Find("FastToggle").GetComponent<UnityEngine.UI.Toggle>().isOn);
        Run("click GoodBtn");
        // Good corresponds to quality level 1 and Fast to level 0, and the two toggles always show
        // opposite states.
        Assert.Equal((1, Grap.Good, true, false), (QualitySettings.GetQualityLevel(), Check.G,
            Find("GoodToggle").GetComponent<UnityEngine.UI.Toggle>().isOn, Find("FastToggle").GetComponent<UnityEngine.UI.Toggle>().isOn));
        Run("click SettingsCloseBtn");
        Assert.False(Active("SettingsPanel"));

        // After a mission and back, the settings still show the quality in effect.
        Run("click StartBtn", "", "click Mission1Start", "", "key P", "click MenuBtn", "click LocalSaveBtn", "click SettingsBtn");
        // The show command returns the screen as text, listing each toggle as on or off.
        var screen = Run("show");
        Assert.Contains("GoodToggle: on", screen);
        Assert.Contains("FastToggle: off", screen);
        Run("click FastBtn");
        Assert.Equal((0, Grap.Fast), (QualitySettings.GetQualityLevel(), Check.G));
    }

    [Fact]
    public void FullScreenButtonSwitchesTheScreenAndItsSprite()
    {
        ToMenu();
        Run("click FullScreenBtn");
        // Each click flips Screen.fullScreen and Check.FS together and swaps the sprite between
        // FullScreenOn and FullScreenOff.
        Assert.True(Screen.fullScreen && Check.FS);
        Assert.Equal("FullScreenOn", Find("FullScreenBtn").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Run("click FullScreenBtn");
        Assert.False(Screen.fullScreen || Check.FS);
        Assert.Equal("FullScreenOff", Find("FullScreenBtn").GetComponent<UnityEngine.UI.Image>().sprite.name);
    }

    [Fact]
    public void BalanceShowsTheSavedGoldAndCrystals()
    {
        PlayerPrefs.SetInt("TotalMoney", 120);
        PlayerPrefs.SetInt("TotalCrystal", 7);
        ToMenu();
        Assert.Equal(("120", "7"), (Text("GoldText"), Text("CrystalText")));
        // The gold text follows the live value after one more command: 120 plus 5 gives 125.
        Data.MoneyCount += 5;
        Run("");
        Assert.Equal("125", Text("GoldText"));
    }

    [Fact]
    public void PanelsOpenWithAClick()
    {
        ToMenu();
        // The log is cleared first, so the click sound found afterwards must come from this
        // button.
        log.GetStringBuilder().Clear();
        Run("click SettingsBtn");
        Assert.True(Active("SettingsPanel"));
        Assert.Contains("PlayOneShot Click", log.ToString());
        log.GetStringBuilder().Clear();
        Run("click AchievementsBtn");
        Assert.Contains("PlayOneShot Click", log.ToString());
    }

    [Fact]
    public void MusicPlaysATrackAndChangesIt()
    {
        ToMenu();
        Assert.Contains("[AudioSource] Play Track", log.ToString());
        Assert.DoesNotContain("Change music track", log.ToString());
        // The track change is expected within 53 seconds of loading, but not at load time.
        Run("wait 53");
        Assert.Contains("Change music track", log.ToString());
    }

    [Theory]
    [InlineData("QuitBtn")]
    [InlineData("ExitBtn")]
    public void QuitButtonsEndTheGame(string button)
    {
        ToMenu();
        Run("click " + button);
        Assert.True(Engine.QuitRequested);
    }
}
