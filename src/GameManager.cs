/*
 * Drives the in-level HUD and the player's bonuses through a single static GameManager. Lasting
 * values such as level, money, crystals, experience, bottles and weapon index live in
 * MainDataBase.DataBase; the read-only properties forward to it, and Update copies them into the
 * text fields every frame. Each bonus method changes a saved value and starts a popup coroutine.
 * That coroutine fills the shared bonus panel through AddBonus and hides it after
 * popUpWindowsDelay real seconds. Start must load the save before the weapon is set up, because
 * the weapon index comes from it.
 */
using static MainDataBase;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public enum BonusPanelProperties
{
    BonusDamage, Crystals, HealthBottle, MaxBottleCount, MaxHP, LevelUp, BonusExp
}

public class GameManager : MonoBehaviour
{

    public int Scores = 0;
    

    #region HealthBottle Count

    public int WeaponIndex
    {
        get
        {
            return MainDataBase.DataBase.WeaponIndex;
        }
    }


    public int HealthBottleCount
    {
        get
        {
            return MainDataBase.DataBase.HealthBottleCount;
        }
    }

    #endregion

    #region UiBonusPanelIcons
    public UIBonusPanelIconsScriptableObject UiBonusPanelIcons;
    #endregion

    #region Атрибуты

    public int PlayerLevel
    {
        get
        {
            return MainDataBase.DataBase.PlayerLevel;
        }
    }

    public int MoneyCount
    {
        get
        {
            return MainDataBase.DataBase.MoneyCount;
        }
    }

    public int CrystalsCount
    {
        get
        {
            return MainDataBase.DataBase.CrystalCount;
        }
    }

    public int AdditionalDamage
    {
        get
        {
            return MainDataBase.DataBase.BaseDamage;
        }
    }

    public int MaxHealthBottleCount
    {
        get
        {
            return MainDataBase.DataBase.MaximumHealthBottleCount;
        }
    }

    #endregion

    /// <summary>
    /// Static reference that other scripts use to reach the manager, for example the game-over
    /// screen; it is assigned in Awake.
    /// </summary>
    public static GameManager Manager;
    #region HeadersGUI
    public TextMeshProUGUI CenterizedText;

    [Header("GUI")]
    [Space(30)]
    public GameObject PausePanel;

    [Header("Панель опыта")]
    [Space(20)]
    public Image ExpBar;

    [Header("Тексты")]
    [Space(20)]
    public TextMeshProUGUI LevelText;
    public TextMeshProUGUI MoneyCountText;
    public TextMeshProUGUI CrysalsCountText;
    public TextMeshProUGUI DamageText;
    public TextMeshProUGUI HealthBottleCountText;
    public TextMeshProUGUI MaximumHealthBottleCountText;

    [Header("Всплывающие PopUp окна")]
    [Space(20)]

    public GameObject BonusPanel;
    public TextMeshProUGUI BonusCountText;
    public TextMeshProUGUI BonusMainText;
    public Image BonusIconImage;


    #endregion

    #region Аттрибуты
    [Header("Дополнительные переменные")]
    [Space(20)]
    public int EnemiesKilledcount;
    public float Timer;
    public int ExpPickUpCount;
    #endregion

    #region Audio
    [Header("Звуки")]
    [Space(20)]
    public AudioClip HealthBottleClip;


    #endregion

    /// <summary>
    /// Found in Start through the main camera's CameraControl weapon object. It is used to grant,
    /// select and read the damage of weapons.
    /// </summary>
    PlayerWeapons PlayerWeaponsComponent;
    AudioSource source;

    #region FPS plyaer script

    [SerializeField]
    FPSPlayer FPSPlayerComponent;
    /// <summary>
    /// Damage of the current weapon, cached whenever a weapon is set. The HUD shows it beside the
    /// saved bonus damage.
    /// </summary>
    int weapondamage;

    #endregion

    void Awake()
    {
        #region Singleton
        if (Manager != null && Manager != this)
        {
            Destroy(gameObject);
        }

        Manager = this;

        if (Manager != null)
        {
            Debug.Log("[GameManger] Инициализация");
        }
        #endregion

    }

    //Start
    void Start()
    {
        // Loads the save first, so the forwarding properties and the weapon index used below read
        // saved values.
        MainDataBase.DataBase.LoadGame();
        
        HideCursor();
        // initializationWeapon reads this reference, so it has to be assigned before that call.
        PlayerWeaponsComponent = Camera.main.transform.GetComponent<CameraControl>().weaponObj.GetComponent<PlayerWeapons>();

        EnemiesKilledcount = 0;
        source = GetComponent<AudioSource>();

        initializationWeapon();

    }

    /// <summary>
    /// Seconds, counted in unscaled real time, that each bonus popup stays visible.
    /// </summary>
    float popUpWindowsDelay = 3;

    void Update()
    {
        HealthBottleCountText.text = HealthBottleCount.ToString();
        LevelText.text = this.PlayerLevel.ToString();
        MoneyCountText.text = MoneyCount.ToString();
        CrysalsCountText.text = CrystalsCount.ToString();
        // For example, weapon damage 25 and bonus damage 3 show as "25 + 3".
        DamageText.text = weapondamage + " + " + AdditionalDamage;
        MaximumHealthBottleCountText.text = MaxHealthBottleCount.ToString();

        Timer += Time.deltaTime;


        // Experience stays in the range 0 to 100, because AddBonusExp resets it at 100, so
        // dividing by 100 gives the bar fill.
        ExpBar.fillAmount = MainDataBase.DataBase.Expirience / 100f;

        if (Input.GetKeyDown(KeyCode.G))
        {
            useHealthBottle();
        }
        // Either key only opens the pause panel; the panel is closed through ResumePause.
        if (Input.GetKeyDown(KeyCode.P)||Input.GetKeyDown(KeyCode.Escape))
        {
            pause();

        }
    }

    /// <summary>
    /// Shows the pause panel and frees the cursor so the panel's buttons can be clicked.
    /// </summary>
    void pause()
    {
        PausePanel.SetActive(true);
        ShowCursor();
    }

    public void ResumePause()
    {
        PausePanel.SetActive(false);
        HideCursor();
    }

    /// <summary>
    /// Hides the cursor and locks it to the window for mouse look; ShowCursor undoes both.
    /// </summary>
    public void HideCursor()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }

    public void ShowCursor()
    {
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }

    //Добавить сообщение в центр сообщения

    public void EnableActionCenterizedText(string description)
    {
        // The description stays in the screen centre until DisableActionCenterizedText hides it
        // again.
        CenterizedText.text = description;
        CenterizedText.gameObject.SetActive(true);
    }

    public void DisableActionCenterizedText()
    {
        CenterizedText.gameObject.SetActive(false);
    }

    /// <summary>
    /// Fills the shared bonus panel with an icon, an amount and a localized caption for one bonus
    /// type, then shows it. Hiding it again is left to the calling coroutine. HealthBottle,
    /// MaxBottleCount and LevelUp always show "+1" whatever count is passed. BonusExp also counts
    /// the pickup in ExpPickUpCount, and an unknown type leaves the panel untouched.
    /// </summary>
    public void AddBonus(BonusPanelProperties typeBonus,int count)
    {
        switch (typeBonus)
        {
            case BonusPanelProperties.BonusDamage:
                BonusIconImage.sprite = UiBonusPanelIcons.BonusDamageImage;
                BonusCountText.text = "+" + count;
                BonusMainText.text = LocolizedDictionory._extre_bp_01;

                BonusPanel.SetActive(true);
                break;
            case BonusPanelProperties.Crystals:
                BonusIconImage.sprite = UiBonusPanelIcons.BonusCrystalsImage;
                BonusCountText.text = "+" + count;
                BonusMainText.text = LocolizedDictionory._extre_bp_03;
                BonusPanel.SetActive(true);
                break;
            case BonusPanelProperties.HealthBottle:
                BonusIconImage.sprite = UiBonusPanelIcons.BonusHealthBottleImage;
                BonusCountText.text = "+"+1;
                BonusMainText.text = LocolizedDictionory._extre_bp_04;
                BonusPanel.SetActive(true);
                break;
            case BonusPanelProperties.MaxBottleCount:
                BonusIconImage.sprite = UiBonusPanelIcons.BonusMaxHealthBottlesImage;
                BonusCountText.text = "+" + 1;
                BonusMainText.text = LocolizedDictionory._extre_bp_05;
                BonusPanel.SetActive(true);
                break;
            case BonusPanelProperties.MaxHP:
                BonusIconImage.sprite = UiBonusPanelIcons.BonusMaxHpImage;
                BonusCountText.text = "+" + count;
                BonusMainText.text = LocolizedDictionory._extre_bp_02;
                BonusPanel.SetActive(true);
                break;
            case BonusPanelProperties.LevelUp:
                BonusIconImage.sprite = UiBonusPanelIcons.BonusLevelImage;
                BonusCountText.text = "+" + 1;
                BonusMainText.text = LocolizedDictionory._extre_bp_06;
                BonusPanel.SetActive(true);
                break;
            case BonusPanelProperties.BonusExp:
                ExpPickUpCount++;
                BonusIconImage.sprite = UiBonusPanelIcons.BonusExpImage;
                BonusCountText.text = "+" + count;
                BonusMainText.text = LocolizedDictionory._extre_bp_07;
                BonusPanel.SetActive(true);
                break;
            default:
                break;
        }
    }

    #region Bonuses
    /// <summary>
    /// Инициализация оружия
    /// </summary>
    void initializationWeapon()
    {
        // Marks the saved weapon as owned and selects it by its weaponNumber in a coroutine run on
        // PlayerWeapons, then caches its damage. The saved index must lie inside weaponOrder.
        PlayerWeaponsComponent.weaponOrder[MainDataBase.DataBase.WeaponIndex].GetComponent<WeaponBehavior>().haveWeapon = true;
        PlayerWeaponsComponent.StartCoroutine(PlayerWeaponsComponent.SelectWeapon(PlayerWeaponsComponent.weaponOrder[MainDataBase.DataBase.WeaponIndex].GetComponent<WeaponBehavior>().weaponNumber, false, false));

        weapondamage = PlayerWeaponsComponent.weaponOrder[MainDataBase.DataBase.WeaponIndex].GetComponent<WeaponBehavior>().damage;

    }

    /// <summary>
    /// Добавить оружие
    /// </summary>
    /// <param name="weaponIndex"></param>
    public void AddWeapon(int weaponIndex)
    {
        // The index is saved first because the steps below look the weapon up through it; those
        // steps repeat initializationWeapon for the new weapon.
        MainDataBase.DataBase.WeaponIndex = weaponIndex;
        PlayerWeaponsComponent.weaponOrder[MainDataBase.DataBase.WeaponIndex].GetComponent<WeaponBehavior>().haveWeapon = true;
        PlayerWeaponsComponent.StartCoroutine(PlayerWeaponsComponent.SelectWeapon(PlayerWeaponsComponent.weaponOrder[MainDataBase.DataBase.WeaponIndex].GetComponent<WeaponBehavior>().weaponNumber, false, false));
        weapondamage = PlayerWeaponsComponent.weaponOrder[MainDataBase.DataBase.WeaponIndex].GetComponent<WeaponBehavior>().damage;
    }


    /// <summary>
    /// Добавить монеты
    /// </summary>
    /// <param name="count">count монет</param>
    public void AddCoins(int count)
    {
        MainDataBase.DataBase.MoneyCount += count;
    }

    /// <summary>
    /// Повысить уровень
    /// </summary>
    public void LevelUp()
    {
        // Stops any earlier popup so its timer cannot hide this one early; this also stops every
        // other coroutine on this component.
        StopAllCoroutines();
        StartCoroutine(activetedLevelUpPopUp());
        MainDataBase.DataBase.PlayerLevel += 1;
        Debug.Log("[GAME_MANAGER] Level up ! Current level: " + MainDataBase.DataBase.PlayerLevel);
    }

    /// <summary>
    /// Добавить кристалы
    /// </summary>
    /// <param name="count">Количество кристаллов</param>
    public void AddCrystals(int count)
    {
        StopAllCoroutines();
        StartCoroutine(activetedCrystalopUp(count));
        MainDataBase.DataBase.CrystalCount += count;
        Debug.Log("[GAME_MANAGER] Add crystals ! Current crystals count: " + MainDataBase.DataBase.CrystalCount);
    }

    /// <summary>
    /// Добавить бонусный урон
    /// </summary>
    /// <param name="count"> Количество урона</param>
    public void AddBonusDamage(int count)
    {

        StopAllCoroutines();
        StartCoroutine(activetedBonusDamagePopUp(count));
        MainDataBase.DataBase.BaseDamage += count;
        Debug.Log("[GAME_MANAGER] Add bonus damage ! Current bonus damage: " + MainDataBase.DataBase.BaseDamage);
    }

    /// <summary>
    /// Добавить бонусный опыт
    /// </summary>
    /// <param name="count">Количество опыта</param>
    public void AddBonusExp(int count)
    {
       
            StopAllCoroutines();
            // Experience stays below 100. For example, 40 + 30 gives 70, but 90 + 20 sets it to 0
            // and levels up: the extra 10 is dropped, and the level-up popup appears instead of
            // the experience one.
            if ((MainDataBase.DataBase.Expirience + count) < 100)
            {
                StartCoroutine(activetedBonusExpPopUp(count));
                MainDataBase.DataBase.Expirience += count;
            }
            else
            {
                MainDataBase.DataBase.Expirience = 0;
                LevelUp();
                
            }
            Debug.Log("[GAME_MANAGER] AddBonusExp ! Current bonus AddBonusExp: " + MainDataBase.DataBase.Expirience);
        
    }

    /// <summary>
    /// Добавить бонусные хп
    /// </summary>
    /// <param name="count">Количество хп</param>
    public void AddBonusMaxHp(int count)
    {
        StopAllCoroutines();
        StartCoroutine(activetedBonusHpPopUp(count));
        MainDataBase.DataBase.MaxHp += count;
        // Also raises the live player's maximum and its regeneration cap to the same value, so the
        // bonus takes effect in the current level.
        FPSPlayerComponent.maximumHitPoints += count;
        FPSPlayerComponent.maxRegenHealth = FPSPlayerComponent.maximumHitPoints;
        Debug.Log("[GAME_MANAGER] Add bonus hp ! Current max hp: " + FPSPlayerComponent.maximumHitPoints);
    }

    public void AddHealtBottle()
    {
        // When the bottles are already at the maximum, the pickup does nothing and no popup
        // appears.
        if(HealthBottleCount < MaxHealthBottleCount)
        {
            StopAllCoroutines();
            StartCoroutine(activetedHealthBottlePopUp());
            MainDataBase.DataBase.HealthBottleCount ++;
            Debug.Log("[GAME_MANAGER] Add bonus Healt Bottle ! Current Healt Bottle: " + MainDataBase.DataBase.HealthBottleCount);
        }
        

    }

    public void AddMaximumHealtBottle()
    {
        StopAllCoroutines();
        StartCoroutine(activetedMaximumHealthBottlePopUp());
        MainDataBase.DataBase.MaximumHealthBottleCount++;
        Debug.Log("[GAME_MANAGER] Add bonus Maximum Healt Bottle ! Current Maximum Healt Bottle: " + MainDataBase.DataBase.MaximumHealthBottleCount);
    }
    #endregion



    #region CoroutineArea
    /// <summary>
    /// Each popup coroutine first hides the panel, then refills and shows it through AddBonus, and
    /// hides it after popUpWindowsDelay seconds of real time. That time still passes while the time
    /// scale is zero.
    /// </summary>
    IEnumerator activetedMaximumHealthBottlePopUp()
    {
        BonusPanel.SetActive(false);
        AddBonus(BonusPanelProperties.MaxBottleCount, 1);
        yield return new WaitForSecondsRealtime(popUpWindowsDelay);
        BonusPanel.SetActive(false);
    }
    IEnumerator activetedHealthBottlePopUp()
    {
        BonusPanel.SetActive(false);
        AddBonus(BonusPanelProperties.HealthBottle, 1);
        yield return new WaitForSecondsRealtime(popUpWindowsDelay);
        BonusPanel.SetActive(false);
    }


    IEnumerator activetedLevelUpPopUp()
    {
        BonusPanel.SetActive(false);
        AddBonus(BonusPanelProperties.LevelUp, 1);
        yield return new WaitForSecondsRealtime(popUpWindowsDelay);
        BonusPanel.SetActive(false);
    }


    IEnumerator activetedBonusDamagePopUp(int count)
    {
        BonusPanel.SetActive(false);
        AddBonus(BonusPanelProperties.BonusDamage, count);
        yield return new WaitForSecondsRealtime(popUpWindowsDelay);
        BonusPanel.SetActive(false);
    }


    IEnumerator activetedBonusExpPopUp(int count)
    {
        
        BonusPanel.SetActive(false);
        AddBonus(BonusPanelProperties.BonusExp, count);
        yield return new WaitForSecondsRealtime(popUpWindowsDelay);
        BonusPanel.SetActive(false);
    }

    IEnumerator activetedBonusHpPopUp(int count)
    {
        BonusPanel.SetActive(false);
        AddBonus(BonusPanelProperties.MaxHP, count);
        yield return new WaitForSecondsRealtime(popUpWindowsDelay);
        BonusPanel.SetActive(false);
    }

    IEnumerator activetedCrystalopUp(int count)
    {
        BonusPanel.SetActive(false);
        AddBonus(BonusPanelProperties.Crystals, count);
        yield return new WaitForSecondsRealtime(popUpWindowsDelay);
        BonusPanel.SetActive(false);
    }
    #endregion
#region Functional

    void useHealthBottle()
    {
        // Uses one bottle only when at least one is left: it plays the bottle sound and adds 50 to
        // the player's hit points.
        if(MainDataBase.DataBase.HealthBottleCount > 0)
        { 
            MainDataBase.DataBase.HealthBottleCount -= 1;
            source.PlayOneShot(HealthBottleClip);
            FPSPlayerComponent.hitPoints += 50f;

        }
    }

    /// <summary>
    /// Formats a time in seconds as minutes and seconds. For example, 125.7 gives minutes 2 and
    /// seconds 5, which prints as "02:05".
    /// </summary>
    public string FormatTime(float time)
    {
        int minutes = (int)Mathf.Floor(time / 60);
        int seconds = ((int)time) % 60;

        return string.Format("{0:00}:{1:00}", minutes, seconds);


    }

    #endregion

}
