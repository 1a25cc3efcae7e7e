/*
 * Generate button: it unlocks an achievement, shows the waiting panel, then loads the RandomMap
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class GeneratePAnelEvents : MonoBehaviour {

    public GameObject WaitingPanel;
    public void PressGenerateButton()
    {
        MainDataBase.DataBase.UnlockAchiv8();
        WaitingPanel.SetActive(true);
        SceneManager.LoadScene("RandomMap");
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
