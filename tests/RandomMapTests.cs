/*
 * Tests the random-dungeon run from the menu to the finish. Menu toggles set the run settings,
 * generation builds the map, the finish panel scores the run and credits rewards, and the
 * FinalLevel screen resets the save. Each test starts on the fresh engine and PlayerPrefs file
 * that Play provides. It then either walks the menu with ToMenu or loads a scene directly. Timed
 * checks pin an event between two waits, such as the bottle refill between 1.3 and 1.4 seconds.
 */
using System.Linq;
using DungeonArchitect;
using EternalCrypt;
using UnityEngine;
using Xunit;

public class RandomMapTests : Play
{
    /// <summary>
    /// These run settings are read by the random map and its finish panel, and tests change them
    /// between loading the scene and finishing it.
    /// </summary>
    static RuntimeDataBase Settings => RuntimeDataBase.RuntimeDataBaseManager;

    [Fact]
    public void DungeonFollowsTheMenuSettings()
    {
        ToMenu();
        // Hard, rain and winter are toggled on, so the checks below expect the rain filter and the
        // material replacer to be enabled and the snow filter to be off.
        Run("click RandomMapBtn", "click HardToggle", "click RainToggle", "click WinterToggle", "click GenerateBtn");
        Assert.Equal("RandomMap", Scene);
        Assert.True(Active("WaitingPanel"));
        // The waiting panel is still shown right after generation and is gone 0.2 seconds later,
        // by which time the nav mesh is active.
        Run("wait 0.2");
        Assert.False(Active("WaitingPanel"));
        Assert.True(Active("NavMesh"));
        // 16 cells is the count that RuleTests expects for dungeon size 1.
        Assert.Equal(16, Find("Dungeon").GetComponent<Dungeon>().ActiveModel.Cells.Count);
        Assert.True(Find("MainCamera").GetComponent<CameraFilterPack_Atmosphere_Rain_Pro>().enabled);
        Assert.False(Find("MainCamera").GetComponent<CameraFilterPack_3D_Snow>().enabled);
        Assert.True(Find("Dungeon").GetComponent<MaterialReplacer>().enabled);
        var enemies = Object.FindObjectsOfType<AI>();
        Assert.NotEmpty(enemies);
        Assert.All(enemies, e => Assert.Equal("HardNPC(Clone)", e.name));
        // Enemies spawn at least one unit away from the player and face level, with forward.y
        // equal to 0 to four decimal places.
        Assert.All(enemies, e => Assert.True(Vector3.Distance(e.transform.position, Find("PlayerCollider").transform.position) >= 1));
        Assert.All(enemies, e => Assert.Equal(0, e.transform.forward.y, 4));
    }

    [Fact]
    public void EightBottlesAfterASecondAndAHalf()
    {
        Load("RandomMap");
        Run("wait 1.3");
        // The count is still 2 of 2 at 1.3 seconds, and the jump to 8 of 8 comes within the next
        // tenth of a second.
        Assert.Equal((2, 2), (Data.HealthBottleCount, Data.MaximumHealthBottleCount));
        Run("wait 0.1");
        Assert.Equal((8, 8), (Data.HealthBottleCount, Data.MaximumHealthBottleCount));
    }

    [Fact]
    public void ExitScoresTheRunCreditsTheRewardsCountsUpAndSaves()
    {
        Load("RandomMap");
        Settings.DunLevel = 3;
        Settings.Difficult = DifficultConfig.Hard;
        // Four seconds pass before the exit, which the end panel shows as 00:04, and picking up
        // ExpPickup with F gives the single experience point shown.
        Run("wait 4", "walk ExpPickup", "key F");
        Run("kill " + Object.FindObjectsOfType<AI>()[0].name, "walk LevelEnd");
        Assert.True(Active("EndPanel"));
        Assert.Equal(("00:04", "1", "1"), (Text("TimeText"), Text("ExperienceText"), Text("KillsText")));
        // (1000 - 4) / 10 + 1 experience + 2 per kill = 102; half of it and the size-3 Hard bonus of 35, and a crystal.
        Assert.Equal((86, 1, 1), (Data.MoneyCount, Data.TotalKillCount, Data.CrystalCount));
        // The shown score counts up: it is not yet 102 at 7.5 seconds and reaches 102 by 10.5,
        // while the rewards are already credited before the count finishes.
        Run("wait 3.5");
        Assert.NotEqual("102", Text("ScoreText"));
        Run("wait 3");
        Assert.Equal(("102", "86", "1"), (Text("ScoreText"), Text("CoinsRewardText"), Text("CrystalsRewardText")));
        Assert.Equal((86, 1), (PlayerPrefs.GetInt("TotalMoney"), PlayerPrefs.GetInt("TotalKillCount")));
    }

    [Fact]
    public void PostScorePostsTheRunsScoreAndOpensTheLeaderboard()
    {
        Account("ann@x", "Ann");
        // Logging out after registering makes PostScore show the login window first.
        Idnet.I.Logout();
        Load("RandomMap");
        Run("wait 4", "walk LevelEnd", "click PostScoreBtn");
        Assert.True(Drawn("Login on Random Dungeon"));
        // Fields 1 and 2 get the email and the default password set by Account.
        Run("type 1 ann@x", "type 2 pw", "gui Login", "");
        Assert.True(GameManager.Manager.Scores > 0);
        Assert.Equal(GameManager.Manager.Scores, Idnet.User.Current.BestScore);
        Assert.True(Drawn("LEADERBOARD") && Drawn("Ann") && Drawn(GameManager.Manager.Scores.ToString()));
        Assert.True(Check.CK);
        Assert.False(Check.OpenPanel);

        // After the leaderboard is closed, the end panel's EndBoardBtn opens it again.
        Run("gui CloseButton", "click EndBoardBtn", "");
        Assert.True(Drawn("LEADERBOARD"));
    }

    [Fact]
    public void FinishScreenUnlocksAchievementThreeResetsTheGameAndStartsANewOne()
    {
        PlayerPrefs.SetInt("TotalMoney", 50);
        PlayerPrefs.SetInt("UnlockLevelCount", 3);
        Load("FinalLevel");
        // Achievement 3 is set as soon as FinalLevel loads, while the money stays until the
        // 2-second mark.
        Assert.Equal(1, PlayerPrefs.GetInt("Achiv3"));
        Assert.True(Cursor.visible);
        Assert.Equal(50, PlayerPrefs.GetInt("TotalMoney"));
        Run("wait 2");
        // After 2 seconds the money is zeroed both in PlayerPrefs and in memory, and the unlock
        // count drops to 1.
        Assert.Equal((0, 1, 0), (PlayerPrefs.GetInt("TotalMoney"), PlayerPrefs.GetInt("UnlockLevelCount"), Data.MoneyCount));
        Run("click NewGameBtn");
        Assert.Equal("MenuLevel", Scene);

        // In this second pass, NewGameBtn is clicked before the 2 seconds are up, and TotalMoney
        // still ends at 0.
        PlayerPrefs.SetInt("TotalMoney", 50);
        Load("FinalLevel");
        Run("click NewGameBtn");
        Assert.Equal(0, PlayerPrefs.GetInt("TotalMoney"));
    }
}
