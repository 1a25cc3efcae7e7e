/*
 * Switches the main menu between the menu panel with its GUI camera and the mission selection
 * camera; the Start and Back handlers mirror each other.
 */
using UnityEngine;

public class MainManeStartButtonEvents : MonoBehaviour
{
	//Обьект MainMenuPanel
	public GameObject MainMenuPanel;
	public GameObject GUICamera;
	
	public GameObject MissionsChoseCamera;
	void Start()
	{

	}

	//UI quit button
	public void PressQuitButton()
	{
		Application.Quit();
	}
	
	//Заходим на уровень
	public void StartButtonPress() {
		//MissionsChose
		MainMenuPanel.SetActive(false);
		GUICamera.SetActive(false);
		// Only one of the two cameras is active at a time.
		MissionsChoseCamera.SetActive(true);
	}
	
	//Back button Pressed
	public void BackButtonPress() {
		//MissionsChose
		MissionsChoseCamera.SetActive(false);
		GUICamera.SetActive(true);
		MainMenuPanel.SetActive(true);
	}

	void Update()
	{

	}
}
