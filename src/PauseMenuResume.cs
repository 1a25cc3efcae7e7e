/*
 * Pause menu buttons: restart the current scene or go to the menu unless Check.OpenPanel is set,
 * or resume through GameManager.
 */
using UnityEngine;

public class PauseMenuResume : MonoBehaviour
{
	void OnEnable()
	{
	}
	
	public void Restart()
	{
		if (!Check.OpenPanel)
		{
			Application.LoadLevel(Application.loadedLevel);
		}
	}

	public void Menu()
	{
		if (!Check.OpenPanel)
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene("MenuLevel");
		}
	}

	public void ResumebtnPress()
	{
		GameManager.Manager.ResumePause();
	}


}
