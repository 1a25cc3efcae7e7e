/*
 * Game-over screen: it frees the cursor when shown. Its buttons reload the current scene or open
 * the menu, but only while Check.OpenPanel is false.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class GameOverEvents : MonoBehaviour
{
    void OnEnable()
    {
        GameManager.Manager.ShowCursor();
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
            SceneManager.LoadScene("MenuLevel");
        }
    }

    void Update()
    {

    }
}
