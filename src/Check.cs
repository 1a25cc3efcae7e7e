/*
 * Holds static flags shared across scenes. OpenPanel blocks opening a second id.net window, CK
 * marks an online-save choice by a logged-in user, and FS mirrors the fullscreen state every
 * frame.
 */
using UnityEngine;

public enum Grap {
	Fast, Good
}

public class Check : MonoBehaviour
{
    public static bool CK;

    public static string CUSTOM_INPUTS_VERTICAL = "Vertical";
    public static string CUSTOM_INPUTS_HORIZONTAL = "Horizontal";
    public static int Scores;
    public static Grap G;
    public static bool FS;
    public static int Level;
    public static bool OpenPanel;

    void Start()
    {
        G = Grap.Fast;
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if (Screen.fullScreen)
        {
            FS = true;
            Debug.Log("Full screen mode");
        }
        else
        {
            FS = false;
        }
    }

    void OnEnable()
    {
    }
}
