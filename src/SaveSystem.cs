/*
 * Drives the save-mode choice in the menu. Each enable goes straight to the main menu for a
 * logged-in player who chose online saving; otherwise it shows the Saves panel with a login
 * greeting. Local saving logs the player out, and online saving needs a login first.
 */
using TMPro;
using UnityEngine;

public class SaveSystem : MonoBehaviour
{
    public GameObject Saves;
    public TextMeshProUGUI OnlineBtn;
    public GameObject RegisterMenu, MainMenu;

    void OnEnable()
    {
        EnablePanel();
    }

    public void EnablePanel()
    {
        // Nothing changes while an id.net window is open.
        if (Check.OpenPanel == false)
        {
            if (Check.CK == true && Idnet.User.LoggedIn())
            {
                Saves.SetActive(false);
                MainMenu.SetActive(true);
            }
            else
            {
                Saves.SetActive(true);
                if (Idnet.User.LoggedIn())
                {
                    OnlineBtn.text = "Welcome, " + Idnet.User.Current.Nickname;
                }
                else
                {
                    OnlineBtn.text = "Please login";
                }
            }
        }
    }

    /// <summary>
    /// Rewrites the button text every frame, so text set elsewhere lasts one frame at most.
    /// </summary>
    void Update()
    {
        if (Idnet.User.LoggedIn())
        {
            OnlineBtn.text = "Welcome, " + Idnet.User.Current.Nickname;
        }
        else
        {
            OnlineBtn.text = "Please login";
        }
    }

    public void LocalSaveButtonPress()
    {
        Saves.SetActive(false);
        MainMenu.SetActive(true);
        Idnet.I.CurrentMode = Idnet.GameMode.LocalSave;
        Idnet.I.Logout();
    }

    public void OnlineSaveButtonPress()
    {
        if (Idnet.User.LoggedIn())
        {
            Saves.SetActive(false);
            MainMenu.SetActive(true);
            Idnet.I.CurrentMode = Idnet.GameMode.OnlineSave;
            Check.CK = true;
        }
        else
        {
            // A successful login here does not switch panels; the next press of the button finds
            // the user logged in and goes to the main menu.
            Idnet.I.Login(loginRegisterException =>
            {
                if (Idnet.User.LoggedIn())
                {
                    OnlineBtn.text = "Welcome, " + Idnet.User.Current.Nickname;
                    Check.CK = true;
                    Idnet.I.CurrentMode = Idnet.GameMode.OnlineSave;
                }
                else
                {
                    OnlineBtn.text = "Please login";
                }
            });
        }
    }
}
