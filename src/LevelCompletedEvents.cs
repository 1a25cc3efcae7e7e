/*
 * Shows the cursor, works out the next mission number from the active scene name, raises the
 * stored unlock count and saves the player's progress, so the buttons can then load that mission,
 * the menu or the final scene.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class LevelCompletedEvents : MonoBehaviour
{
	//индекс загружаемой сцены
	public int LoadingLevelIndex;
	void OnEnable()
	{
		GameManager.Manager.ShowCursor();
		string currentLevelName = SceneManager.GetActiveScene().name;
		 // "Mission3" gives 3 here and 4 below; int.Parse throws unless only digits remain.
		 currentLevelName = currentLevelName.Replace("Mission", string.Empty);
		 Debug.Log(" levelName " + currentLevelName);
		
		LoadingLevelIndex = int.Parse(currentLevelName);
		LoadingLevelIndex++;
		
		int levelcount = PlayerPrefs.GetInt(StringManager.UnlockLevelCount, 1);
		// The count only ever goes up, so replaying an earlier mission keeps later ones open.
		if (LoadingLevelIndex > levelcount)
		{
			PlayerPrefs.SetInt(StringManager.UnlockLevelCount, LoadingLevelIndex);
		}
		MainDataBase.DataBase.SaveGame();
	}
	
	public void NextLevelLoading()
	{
		SceneManager.LoadScene("Mission" + LoadingLevelIndex);
	}

	public void MainMenu()
	{
		SceneManager.LoadScene("MenuLevel");
	}
	
	public void GameCompleted() {
		SceneManager.LoadScene("FinalLevel");
	}
	
	public void Leaderboard() {
		
	}

	void Start()
	{
	}

	void Update()
	{

	}
}
