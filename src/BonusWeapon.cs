/*
 * Deactivates its object at start when no id.net user is logged in; a later login does not
 * reactivate it.
 */
using UnityEngine;

public class BonusWeapon : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        if (!Idnet.User.LoggedIn())
        {
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
