/*
 * Checks the game rules one at a time by setting GameManager, MainDataBase and settings values
 * directly and then reading the results back. Reward rules are driven by toggling the end panel on
 * and off. Dungeon size is checked by reloading RandomMap. Persistence is checked by restarting
 * the host on the same PlayerPrefs file. Expected values sit in tables or tuples, so each case can
 * be traced by hand.
 */
using System;
using System.Linq;
using DungeonArchitect;
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
    static RuntimeDataBase Settings => RuntimeDataBase.RuntimeDataBaseManager;

    [Fact]
    public void RewardsBySizeAndDifficultyAndTheScoreFormula()
    {
        Load("RandomMap");
        var panel = Find("EndPanel");
        // These inputs hold for every case: 400 seconds, 30 experience pickups and 20 kills, which
        // give the score of 130.
        GameManager.Manager.Timer = 400;
        GameManager.Manager.ExpPickUpCount = 30;
        GameManager.Manager.EnemiesKilledcount = 20;
        // Rows are dungeon sizes 1 to 5, and columns are indexed by the difficulty's integer
        // value; for example, size 3 on Hard gives a 35-coin bonus and 1 crystal.
        int[,] bonus = { { 2, 5, 10 }, { 5, 15, 25 }, { 5, 25, 35 }, { 15, 45, 65 }, { 25, 55, 85 } };
        int[,] crystals = { { 0, 0, 0 }, { 0, 0, 0 }, { 0, 0, 1 }, { 0, 1, 2 }, { 0, 2, 3 } };
        for (int size = 0; size <= 5; size++)
            foreach (DifficultConfig difficulty in Enum.GetValues<DifficultConfig>())
            {
                (Data.MoneyCount, Data.CrystalCount, Data.TotalKillCount) = (0, 0, 0);
                (Settings.DunLevel, Settings.Difficult) = (size, difficulty);
                // Showing and then hiding the end panel credits the run, and the checks read the
                // totals it leaves.
                panel.SetActive(true);
                panel.SetActive(false);
                // Size 0 credits nothing, not even the kills.
                if (size == 0)
                {
                    Assert.Equal((0, 0, 0), (Data.MoneyCount, Data.CrystalCount, Data.TotalKillCount));
                    continue;
                }
                // 60 for the time, 30, 40 for the kills, and no bonus from the panel's previous run.
                Assert.Equal(130, GameManager.Manager.Scores);
                // Money is half the score plus the bonus, so size 3 on Hard gives 65 + 35 = 100
                // coins and 1 crystal, and kills add 20 in every case.
                Assert.Equal((65 + bonus[size - 1, (int)difficulty], crystals[size - 1, (int)difficulty], 20), (Data.MoneyCount, Data.CrystalCount, Data.TotalKillCount));
            }
        // 125.7 seconds is 2 minutes and 5 seconds, with the fraction dropped.
        Assert.Equal("02:05", GameManager.Manager.FormatTime(125.7f));
    }

    [Fact]
    public void DungeonSizeGivesTheCellCount()
    {
        Load("RandomMap");
        // Cell counts do not grow with size: size 5 has fewer cells than size 4, and size 0 gives
        // 10.
        foreach (var (size, cells) in new[] { (1, 16), (2, 22), (3, 29), (4, 37), (5, 34), (0, 10) })
        {
            Settings.DunLevel = size;
            // Each size needs a fresh load and 0.2 seconds for generation before its cells are
            // counted.
            Load("RandomMap");
            Run("wait 0.2");
            Assert.Equal(cells, Find("Dungeon").GetComponent<Dungeon>().ActiveModel.Cells.Count);
        }
    }

    [Fact]
    public void ExperienceRollsOverAtAHundredIntoALevelUp()
    {
        Load("Mission1");
        // 40 + 50 = 90 stays below 100, giving level 1 and the bonus message; adding 20 reaches
        // 110, which resets experience to 0 rather than 10 and raises the level to 2.
        GameManager.Manager.AddBonusExp(40);
        GameManager.Manager.AddBonusExp(50);
        Assert.Equal((90, 1, "Bonus EXP"), (Data.Expirience, Data.PlayerLevel, Text("BonusText")));
        GameManager.Manager.AddBonusExp(20);
        Assert.Equal((0, 2, "Level Up"), (Data.Expirience, Data.PlayerLevel, Text("BonusText")));
    }

    [Fact]
    public void BottlesStopAtTheMaximumAndAtZero()
    {
        Load("Mission1");
        // Adding a bottle leaves the count at 2 and shows no bonus panel.
        GameManager.Manager.AddHealtBottle();
        Assert.Equal(2, Data.HealthBottleCount);
        Assert.False(Active("BonusPanel"));
        var player = Find("MainPlayer").GetComponent<FPSPlayer>();
        // Three G presses against two bottles end at 0 rather than -1, and hit points end at 200.
        Run("key G", "key G", "key G");
        Assert.Equal((0, 200f), (Data.HealthBottleCount, player.hitPoints));
    }

    [Fact]
    public void UnlockCountOnlyRises()
    {
        // Finishing Mission1 with the count preset to 3 must leave it at 3.
        PlayerPrefs.SetInt("UnlockLevelCount", 3);
        Load("Mission1");
        Run("walk LevelEnd");
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockLevelCount"));
    }

    [Fact]
    public void AchievementsUnlockAtTheirThresholds()
    {
        Load("Mission1");
        (Data.TotalKillCount, Data.PlayerLevel, Data.MoneyCount, Data.HealthBottleCount, Data.CrystalCount) = (9, 4, 199, 4, 4);
        Run("");
        Assert.Equal(new int[8], Enumerable.Range(1, 8).Select(i => PlayerPrefs.GetInt("Achiv" + i)));
        (Data.TotalKillCount, Data.PlayerLevel, Data.MoneyCount, Data.HealthBottleCount, Data.CrystalCount) = (30, 3, 200, 5, 5);
        Run("");
        Assert.Equal(new[] { 1, 1, 0, 1, 1, 1, 1, 0 }, Enumerable.Range(1, 8).Select(i => PlayerPrefs.GetInt("Achiv" + i)));
    }

    [Fact]
    public void SavedStatsLoadBackUnderTheSameKeys()
    {
        Load("Mission1");
        (Data.MoneyCount, Data.CrystalCount, Data.WeaponIndex, Data.HealthBottleCount, Data.MaximumHealthBottleCount) = (11, 12, 3, 4, 5);
        (Data.PlayerLevel, Data.BaseDamage, Data.Expirience, Data.TotalKillCount, Data.MaxHp) = (6, 7, 8, 9, 130);
        // Saving and then restarting the host on the same prefs file rebuilds MainDataBase from
        // the stored keys alone.
        Data.SaveGame();
        Host.Start(prefs);
        Load("Mission1");
        Assert.Equal((11, 12, 3, 4, 5, 6, 7, 8, 9, 130), (Data.MoneyCount, Data.CrystalCount, Data.WeaponIndex, Data.HealthBottleCount,
            Data.MaximumHealthBottleCount, Data.PlayerLevel, Data.BaseDamage, Data.Expirience, Data.TotalKillCount, Data.MaxHp));
    }

    [Fact]
    public void OverlayShowsLoginErrorsButHidesKeyErrors()
    {
        Load("MenuLevel");
        var gui = Find("IdnetGui").GetComponent<IdnetGui>();
        (gui.StatusText, gui.Interactable) = ("before", false);
        // An Invalid Key error leaves the status text unchanged but still makes the overlay
        // interactable again.
        gui.ApiException(new Exception("Invalid Key"));
        Assert.Equal(("before", true), (gui.StatusText, gui.Interactable));
        // Any other error message is shown as the status text.
        gui.ApiException(new Exception("Wrong password"));
        Assert.Equal("Wrong password", gui.StatusText);
    }
}
