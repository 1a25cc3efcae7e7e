/*
 * Holds the player's persistent stats and achievements in one instance that survives scene loads.
 * Awake loads everything from PlayerPrefs, and SaveGame and SaveRuntimeGame write it back, while
 * each achievement is written the moment it unlocks. Update polls the stats every frame and
 * unlocks achievements when their thresholds are met. Other scripts read and change the fields
 * through the static DataBase.
 */
using UnityEngine;

public class MainDataBase : MonoBehaviour
{
	//Доступ к объекту из других классов без создания нового экземпляра класса Data Base
	public static MainDataBase DataBase;

	/// <summary>
	/// Also the fallback LoadGame uses when no weapon is stored; ResetGame writes 7 back
	/// explicitly.
	/// </summary>
	public int WeaponIndex = 7; //Default

	public int MaxHp;
	
	public int HealthBottleCount;
	public int MaximumHealthBottleCount;
	public int MoneyCount; //Кол-во монет
	public int CrystalCount; //Кол-во кристаллов
	public int PlayerLevel; //Уровень Игрока
	public int BaseDamage;//Доп. Урон
	public int Expirience;

	public int TotalKillCount; //Кол-во убитых зомби

	/// <summary>
	/// Stored as 0 or 1 in PlayerPrefs; the matching bAchiv flag is what the code checks.
	/// </summary>
	public int Achiv1;
	public int Achiv2;
	public int Achiv3;
	public int Achiv4;
	public int Achiv5;
	public int Achiv6;
	public int Achiv7;
	public int Achiv8;
		
	public bool bAchiv1;
	public bool bAchiv2;
	public bool bAchiv3;
	public bool bAchiv4;
	public bool bAchiv5;
	public bool bAchiv6;
	public bool bAchiv7;
	public bool bAchiv8;

	/// <summary>
	/// Only achievements 1, 2, 4, 5, 6 and 7 are polled here; 3 and 8 unlock only through their
	/// Unlock methods. The flag guards skip the calls once unlocked, and the Unlock methods check
	/// again.
	/// </summary>
	void Update() {
		if (!bAchiv1) {
			if (TotalKillCount >= 10) {
				UnlockAchiv1();
			}
		}
		
		if (!bAchiv2) {
			if (TotalKillCount >= 30) {
				UnlockAchiv2();
			}
		}
		
		if (!bAchiv4) {
			// An equality test: it fires only on a frame where the level is exactly 3.
			if (PlayerLevel == 3) {
				UnlockAchiv4();
			}
		}
		
		if (!bAchiv5) {
			if (MoneyCount >= 200) {
				UnlockAchiv5();
			}
		}
		
		if (!bAchiv6) {
			if (HealthBottleCount >= 5) {
				UnlockAchiv6();
			}
		}
		
		if (!bAchiv7) {
			if (CrystalCount >= 5) {
				UnlockAchiv7();
			}
		}
	}

	void Awake()
	{
		if (DataBase != null && DataBase != this)
		{
			//Обьекты с отложенной загрузкой не загружаются асинхронно и обьект не переносится - DontDestroyOnLoad вызывается после полной загрузки уровня
			//По этому нужно уничтожить дублирующие обьекты
			Debug.Log("[MainDataBase] Destroy data clone");
			Destroy(gameObject);
			return;
		}

		// Loading in Awake means other scripts can read the stats from their Start.
		DataBase = this;
		LoadGame();

		DontDestroyOnLoad(gameObject);
	}

	public void SaveGame()
	{
		Debug.Log("[MainDataBase] Save game data");
		Debug.Log("[MainDataBase] MoneyCount == " + MoneyCount);
		// These keys must match the ones read in LoadGame.
		PlayerPrefs.SetInt("TotalMoney", MoneyCount);
		PlayerPrefs.SetInt("TotalCrystal", CrystalCount);
		PlayerPrefs.SetInt("WeaponIndex", WeaponIndex);
		PlayerPrefs.SetInt("HealthBottleCount", HealthBottleCount);
		PlayerPrefs.SetInt("MaximumHealthBottleCount", MaximumHealthBottleCount);
		PlayerPrefs.SetInt("PlayerLevel", PlayerLevel);
		PlayerPrefs.SetInt("BaseDamage", BaseDamage);
		PlayerPrefs.SetInt("Expirience", Expirience);
		PlayerPrefs.SetInt("TotalKillCount", TotalKillCount);
		PlayerPrefs.SetInt("MaxHp", MaxHp);
	}
	
	/// <summary>
	/// Writes only money, crystals and kills, leaving the other stats as last saved.
	/// </summary>
	public void SaveRuntimeGame()
	{
		Debug.Log("[MainDataBase] SaveRuntimeGame data");
		PlayerPrefs.SetInt("TotalMoney", MoneyCount);
		PlayerPrefs.SetInt("TotalCrystal", CrystalCount);
		PlayerPrefs.SetInt("TotalKillCount", TotalKillCount);
	}
	
	public void LoadGame()
	{
		Debug.Log("[MainDataBase] Load game data");
		// Defaults match ResetGame: 0 money, crystals, damage, experience and kills, 2 bottles and
		// 2 max bottles, level 1 and 100 max HP.
		MoneyCount = PlayerPrefs.GetInt("TotalMoney", 0);
		CrystalCount = PlayerPrefs.GetInt("TotalCrystal", 0);
		WeaponIndex = PlayerPrefs.GetInt("WeaponIndex", WeaponIndex);
		HealthBottleCount = PlayerPrefs.GetInt("HealthBottleCount", 2);
		MaximumHealthBottleCount = PlayerPrefs.GetInt("MaximumHealthBottleCount", 2);
		PlayerLevel = PlayerPrefs.GetInt("PlayerLevel", 1);
		BaseDamage = PlayerPrefs.GetInt("BaseDamage", 0);
		Expirience = PlayerPrefs.GetInt("Expirience", 0);
		TotalKillCount = PlayerPrefs.GetInt("TotalKillCount", 0);
		MaxHp = PlayerPrefs.GetInt("MaxHp", 100);

		//LoadAchivs
		Achiv1 = PlayerPrefs.GetInt("Achiv1", 0);
		// Any stored value other than 1 leaves the flag false.
		if (Achiv1 == 1)
		{
			bAchiv1 = true;
		}
		
		Achiv2 = PlayerPrefs.GetInt("Achiv2", 0);
		if (Achiv2 == 1)
		{
			bAchiv2 = true;
		}
		
		Achiv3 = PlayerPrefs.GetInt("Achiv3", 0);
		if (Achiv3 == 1)
		{
			bAchiv3 = true;
		}
		
		Achiv4 = PlayerPrefs.GetInt("Achiv4", 0);
		if (Achiv4 == 1)
		{
			bAchiv4 = true;
		}
		
		Achiv5 = PlayerPrefs.GetInt("Achiv5", 0);
		if (Achiv5 == 1)
		{
			bAchiv5 = true;
		}
		
		Achiv6 = PlayerPrefs.GetInt("Achiv6", 0);
		if (Achiv6 == 1)
		{
			bAchiv6 = true;
		}

		Achiv7 = PlayerPrefs.GetInt("Achiv7", 0);
		if (Achiv7 == 1)
		{
			bAchiv7 = true;
		}
		
		Achiv8 = PlayerPrefs.GetInt("Achiv8", 0);
		if (Achiv8 == 1)
		{
			bAchiv8 = true;
		}
	}

	/// <summary>
	/// Restores the LoadGame defaults and an unlock count of 1, then saves; achievements are left
	/// as they are.
	/// </summary>
	public void ResetGame()
	{
		Debug.Log("[MainDataBase] Reset Game Data");
		MoneyCount = 0;
		CrystalCount = 0;
		WeaponIndex = 7;
		HealthBottleCount = 2;
		MaximumHealthBottleCount = 2;
		PlayerLevel = 1;
		BaseDamage = 0;
		Expirience = 0;
		TotalKillCount = 0;
		MaxHp = 100;

		PlayerPrefs.SetInt(StringManager.UnlockLevelCount, 1);
		SaveGame();
	}

	/// <summary>
	/// Sets the value, writes it to PlayerPrefs and raises the flag only once; later calls do
	/// nothing. The other Unlock methods follow the same pattern.
	/// </summary>
	public void UnlockAchiv1()
	{
		if (!bAchiv1)
		{
			Achiv1 = 1;
			PlayerPrefs.SetInt("Achiv1", Achiv1);
			bAchiv1 = true;
			Debug.Log("[MainDataBase]  Unlock Achiv1");
		}
	}
	
	public void UnlockAchiv2()
	{
		if (!bAchiv2)
		{
			Achiv2 = 1;
			PlayerPrefs.SetInt("Achiv2", Achiv2);
			bAchiv2 = true;
			Debug.Log("[MainDataBase]  Unlock Achiv2");
		}
	}
	
	public void UnlockAchiv3()
	{
		if (!bAchiv3)
		{
			Achiv3 = 1;
			PlayerPrefs.SetInt("Achiv3", Achiv3);
			bAchiv3 = true;
			Debug.Log("[MainDataBase]  Unlock Achiv3");
		}
	}
	
	public void UnlockAchiv4()
	{
		if (!bAchiv4)
		{
			Achiv4 = 1;
			PlayerPrefs.SetInt("Achiv4", Achiv4);
			bAchiv4 = true;
			Debug.Log("[MainDataBase]  Unlock Achiv4");
		}
	}
	
	public void UnlockAchiv5()
	{
		if (!bAchiv5)
		{
			Achiv5 = 1;
			PlayerPrefs.SetInt("Achiv5", Achiv5);
			bAchiv5 = true;
			Debug.Log("[MainDataBase]  Unlock Achiv5");
		}
	}
	
	public void UnlockAchiv6()
	{
		if (!bAchiv6)
		{
			Achiv6 = 1;
			PlayerPrefs.SetInt("Achiv6", Achiv6);
			bAchiv6 = true;
			Debug.Log("[MainDataBase]  Unlock Achiv6");
		}
	}
	
	public void UnlockAchiv7()
	{
		if (!bAchiv7)
		{
			Achiv7 = 1;
			PlayerPrefs.SetInt("Achiv7", Achiv7);
			bAchiv7 = true;
			Debug.Log("[MainDataBase]  Unlock Achiv7");
		}
	}
	
	public void UnlockAchiv8()
	{
		if (!bAchiv8)
		{
			Achiv8 = 1;
			PlayerPrefs.SetInt("Achiv8", Achiv8);
			bAchiv8 = true;
			Debug.Log("[MainDataBase]  Unlock Achiv8");
		}
	}
	
	void Start()
	{

	}
}
