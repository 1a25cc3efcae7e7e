/*
 * Runs each time the end-of-level panel is enabled. It shows the cursor, fills the time,
 * experience and kill texts, and derives a score from them. It then starts a coroutine that
 * credits coins, crystals and kills to DataBase according to the dungeon level and difficulty.
 * After a three-second pause the coroutine counts the score text up from zero, then shows the
 * rewards and saves. totalScore is the shared state: OnEnable zeroes it, setupTextDescription sets
 * it and the coroutine reads it, so setupTextDescription must run before the coroutine starts.
 */
using System.Collections;
using DAShooter;
using static MainDataBase;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RuntimeEndLevelPanel : MonoBehaviour
{
    /// <summary>
    /// Time budget in seconds for the score: every ten seconds under it adds one point, and time
    /// over it subtracts.
    /// </summary>
    private const int LEVEL_TIME_COMPLETED_MODIFICATOR = 1000;

    /// <summary>
    /// The reward switch overwrites this for levels 1 to 5 on any of the three difficulties;
    /// otherwise it keeps its inspector value.
    /// </summary>
    [Header("Награда за уровень")]
    [Space(20)]
    public int BonusCoinsReward = 0;
    /// <summary>
    /// Set only for level 3 on Hard and levels 4 and 5 on Normal or Hard; elsewhere it keeps its previous value, which
    /// the rewards text shows.
    /// </summary>
    public int CrystalsReward = 0;
    [Header("Тексты")]
    [Space(20)]
    public TextMeshProUGUI TotalTimeText;
    public TextMeshProUGUI ExperienceText;
    public TextMeshProUGUI KilledTextText;
    public TextMeshProUGUI TotalScoreText;
    public TextMeshProUGUI RewardsCoinsText;
    public TextMeshProUGUI RewardsCrystalsText;

    /// <summary>
    /// Serialized, so it shows in the inspector while playing; it is reset to 0 on every enable.
    /// </summary>
    [Space(20)]
    [SerializeField] private int totalScore = 0;

    /// <summary>
    /// Each enable reruns the whole sequence, so enabling the panel twice credits the rewards
    /// twice.
    /// </summary>
    private void OnEnable()
    {
        totalScore = 0;
        GameManager.Manager.ShowCursor();
        TotalScoreText.text =  0.ToString();
        setupTextDescription();
        // Started after setupTextDescription so that totalScore already holds this run's value
        // when the rewards are computed.
        StartCoroutine(totalScoreSubmit());
    }

    /// <summary>
    /// Credits the rewards once, before any wait, so they are in DataBase even if the count-up is
    /// cut short. Money gets half the score by integer division plus the bonus: a score of 131 with
    /// a bonus of 15 gives 65 + 15 = 80 coins. Levels outside 1 to 5, or a difficulty that isn't
    /// listed, credit nothing, not even kills.
    /// </summary>
    private IEnumerator totalScoreSubmit()
    {
        //На основе того какой это уровень и какая сложность начисляется награда за победу
        //Премия
        switch (RuntimeDataBase.RuntimeDataBaseManager.DunLevel)
        {
            case 1:
                //Первый уровень
                switch (RuntimeDataBase.RuntimeDataBaseManager.Difficult)
                {
                    case DifficultConfig.Easy:
                        BonusCoinsReward = 2;

                        DataBase.TotalKillCount += GameManager.Manager.EnemiesKilledcount;
                        DataBase.MoneyCount += totalScore / 2 + BonusCoinsReward;
                        break;
                    case DifficultConfig.Normal:
                        BonusCoinsReward = 5;
                        DataBase.TotalKillCount += GameManager.Manager.EnemiesKilledcount;
                        DataBase.MoneyCount += totalScore / 2 + BonusCoinsReward;
                        break;
                    case DifficultConfig.Hard:
                        BonusCoinsReward = 10;
                        DataBase.TotalKillCount += GameManager.Manager.EnemiesKilledcount;
                        DataBase.MoneyCount += totalScore / 2 + BonusCoinsReward;
                        break;
                }

                break;
            case 2:
                switch (RuntimeDataBase.RuntimeDataBaseManager.Difficult)
                {
                    case DifficultConfig.Easy:
                        BonusCoinsReward = 5;
                        DataBase.TotalKillCount += GameManager.Manager.EnemiesKilledcount;
                        DataBase.MoneyCount += totalScore / 2 + BonusCoinsReward;
                        break;
                    case DifficultConfig.Normal:
                        BonusCoinsReward = 15;
                        DataBase.TotalKillCount += GameManager.Manager.EnemiesKilledcount;
                        DataBase.MoneyCount += totalScore / 2 + BonusCoinsReward;
                        break;
                    case DifficultConfig.Hard:
                        BonusCoinsReward = 25;
                        DataBase.TotalKillCount += GameManager.Manager.EnemiesKilledcount;
                        DataBase.MoneyCount += totalScore / 2 + BonusCoinsReward;
                        break;
                }

                break;
            case 3:
                switch (RuntimeDataBase.RuntimeDataBaseManager.Difficult)
                {
                    case DifficultConfig.Easy:
                        BonusCoinsReward = 5;
                        DataBase.TotalKillCount += GameManager.Manager.EnemiesKilledcount;
                        DataBase.MoneyCount += totalScore / 2 + BonusCoinsReward;
                        break;
                    case DifficultConfig.Normal:
                        BonusCoinsReward = 25;
                        DataBase.TotalKillCount += GameManager.Manager.EnemiesKilledcount;
                        DataBase.MoneyCount += totalScore / 2 + BonusCoinsReward;
                        break;
                    case DifficultConfig.Hard:
                        BonusCoinsReward = 35;
                        CrystalsReward = 1;
                        DataBase.TotalKillCount += GameManager.Manager.EnemiesKilledcount;
                        DataBase.MoneyCount += totalScore / 2 + BonusCoinsReward;
                        DataBase.CrystalCount += CrystalsReward;
                        break;
                }

                break;
            case 4:
                switch (RuntimeDataBase.RuntimeDataBaseManager.Difficult)
                {
                    case DifficultConfig.Easy:
                        BonusCoinsReward = 15;
                        DataBase.TotalKillCount += GameManager.Manager.EnemiesKilledcount;
                        DataBase.MoneyCount += totalScore / 2 + BonusCoinsReward;
                        
                        break;
                    case DifficultConfig.Normal:
                        BonusCoinsReward = 45;
                        CrystalsReward = 1;
                        DataBase.TotalKillCount += GameManager.Manager.EnemiesKilledcount;
                        DataBase.MoneyCount += totalScore / 2 + BonusCoinsReward;
                        DataBase.CrystalCount += CrystalsReward;
                        break;
                    case DifficultConfig.Hard:
                        BonusCoinsReward = 65;
                        CrystalsReward = 2;
                        DataBase.TotalKillCount += GameManager.Manager.EnemiesKilledcount;
                        DataBase.MoneyCount += totalScore / 2 + BonusCoinsReward;
                        DataBase.CrystalCount += CrystalsReward;
                        break;
                }

                break;
            case 5:
                switch (RuntimeDataBase.RuntimeDataBaseManager.Difficult)
                {
                    case DifficultConfig.Easy:
                        BonusCoinsReward = 25;
                        DataBase.TotalKillCount += GameManager.Manager.EnemiesKilledcount;
                        DataBase.MoneyCount += totalScore / 2 + BonusCoinsReward;
                        break;
                    case DifficultConfig.Normal:
                        CrystalsReward = 2;
                        BonusCoinsReward = 55;
                        DataBase.TotalKillCount += GameManager.Manager.EnemiesKilledcount;
                        DataBase.MoneyCount += totalScore / 2 + BonusCoinsReward;
                        DataBase.CrystalCount += CrystalsReward;
                        break;
                    case DifficultConfig.Hard:
                        BonusCoinsReward = 85;
                        CrystalsReward = 3;
                        DataBase.TotalKillCount += GameManager.Manager.EnemiesKilledcount;
                        DataBase.MoneyCount += totalScore / 2 + BonusCoinsReward;
                        DataBase.CrystalCount += CrystalsReward;
                        break;
                }
                break;
        }

        // Realtime waits keep running while Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(3);

        Debug.Log("Total score " + totalScore);
        // Counts from 0 to totalScore inclusive, one step per wait. Each wait lasts at least a
        // frame, so a score of 300 takes at least 301 frames. A negative score skips the loop and
        // the text stays at 0.
        for (int i = 0; i <= totalScore; i++)
        {
            yield return new WaitForSecondsRealtime(0.001f);
            TotalScoreText.text = i.ToString();
        }
        yield return new WaitForSecondsRealtime(1);

        RewardsCrystalsText.text = CrystalsReward.ToString();
        // The coin figure is recomputed here from the fields as half the score plus the bonus; it
        // is not stored.
        RewardsCoinsText.text = (totalScore / 2 + BonusCoinsReward).ToString();
        // Saving comes last. If the panel is disabled or the scene changes before the count-up
        // ends, Unity stops the coroutine and this call does not run.
        DataBase.SaveRuntimeGame();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Reads the run's time, experience pickups and kills from GameManager, shows them, and sets
    /// totalScore.
    /// </summary>
    private void setupTextDescription()
    {
        float TimeCompleted = GameManager.Manager.Timer;
        Debug.Log("Time " + TimeCompleted);
        int ExpirienceCompleted = GameManager.Manager.ExpPickUpCount;
        Debug.Log("ExpPickUpCount" + GameManager.Manager.ExpPickUpCount);
        int Kill = GameManager.Manager.EnemiesKilledcount;
        Debug.Log("EnemiesKilledcount " + GameManager.Manager.EnemiesKilledcount);

        TotalTimeText.text = GameManager.Manager.FormatTime(TimeCompleted);
        ExperienceText.text = ExpirienceCompleted.ToString();
        KilledTextText.text = Kill.ToString();
        // Example: 400 seconds, 30 experience and 20 kills give (1000 - 400) / 10 + 30 + 40 = 130.
        // The time is truncated to whole seconds and the division is integer, so 405 seconds also
        // gives 59 from the time term. The bonus is not part of the score: it is set afterwards.
        totalScore = (LEVEL_TIME_COMPLETED_MODIFICATOR - (int)TimeCompleted) / 10 + (ExpirienceCompleted) + (Kill * 2);
        GameManager.Manager.Scores = totalScore;
    }
   
    public void MainMenuButtonPress()
    {
        // Loads the menu by scene name, so the name must match a scene in the build settings.
        SceneManager.LoadScene("MenuLevel");
    }
}
