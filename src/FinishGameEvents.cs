/*
 * Finish screen: on enable it frees the cursor and unlocks an achievement. Two seconds after start
 * it resets the saved game, and its button resets it too, in case it is pressed sooner, and loads
 * the menu scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class FinishGameEvents : MonoBehaviour {
    // Use this for initialization
    void OnEnable()
    {
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        MainDataBase.DataBase.UnlockAchiv3();
    }

    public void NewGamePressButton()
    {
        MainDataBase.DataBase.ResetGame();
        SceneManager.LoadScene("MenuLevel");
    }

    IEnumerator Start()
    {
        yield return new WaitForSeconds(2);
        MainDataBase.DataBase.ResetGame();
    }

    // Update is called once per frame
    void Update () {
	
	}
}
