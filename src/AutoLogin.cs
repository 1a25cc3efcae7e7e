/*
 * Initializes the id.net SDK in Awake and tries to log the player in automatically; the callback
 * only logs success, and a failure is silent.
 */
using TMPro;
using UnityEngine;

public class AutoLogin : MonoBehaviour
{
    public TextMeshProUGUI Text;
    // Start is called before the first frame update
    void Awake()
    {
        Idnet.I.Initialize("YOUR_IDNET_APP_ID");
        AutoLoginIni();
    }
    void AutoLoginIni()
    {
        Idnet.I.AutoLogin((user, autoLoginException) =>
        {
            if (autoLoginException == null && Idnet.User.LoggedIn())
            {
                Debug.Log("Auto login success. Nickname " + Idnet.User.Current.Nickname);
            }
        });
    }
 
    // Update is called once per frame
    void Update()
    {
        // Polled every frame, so the greeting follows any login or logout, whichever script caused
        // it.
        if (Idnet.User.LoggedIn())
        {
            Text.text = "Welcome, " +  Idnet.User.Current.Nickname;
        }
        else
        {
            Text.text = "Welcome, stranger";
        }
    }
}
