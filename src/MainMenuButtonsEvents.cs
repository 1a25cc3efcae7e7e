/*
 * Menu button handlers that open id.net windows behind the Check.OpenPanel guard. Each handler
 * sets the flag before opening a window and clears it in the SDK callback, so only one window
 * opens at a time. If a callback never runs, every guarded button stays blocked.
 */
using UnityEngine;

public class MainMenuButtonsEvents : MonoBehaviour 
{
	public GameObject LoginBtn, LoadingPanel;

	void Start () 
	{

	}
		
	public void StartGame()
	{
		// Start only shows the loading panel while no id.net window is open.
		if (Check.OpenPanel == false)
		{
			LoadingPanel.SetActive(true);
		}
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void Regitr()
	{
		// Unlike the other handlers, registration bypasses the OpenPanel guard.
		Idnet.I.Register();
	}
	
	public void Login()
	{
        if (Check.OpenPanel == false)
        {
            Check.OpenPanel = true;
            Idnet.I.Login(loginRegisterException =>
            {
                // The login button is hidden after a successful login and shown again otherwise.
                if (Idnet.User.LoggedIn())
                {
                    Check.OpenPanel = false;
                    LoginBtn.SetActive(false);
                }
                else
                {
                    Check.OpenPanel = false;
                    LoginBtn.SetActive(true);
                }
            });
        }
    }
	
	public void OpenAchivementsPanel()
	{
        if (Check.OpenPanel == false)
        {
            Check.OpenPanel = true;
            Idnet.I.ListAchievements(listAchievementException =>
            {
                Check.OpenPanel = false;
                Debug.Log("Achievement Gui window closed");
            });
        }
    }
	
	public void OpenLeaderboardPanel()
	{
        if (Check.OpenPanel == false)
        {
            Check.OpenPanel = true;
            Idnet.I.Leaderboard("LEADERBOARD", (leaderboard, leaderboardException) =>
            {
                Check.OpenPanel = false;
                Debug.Log("Leaderboard Gui window closed");
            });
        }
    }
}
