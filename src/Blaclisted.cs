/*
 * Asks id.net for its protection check at start and shows Panel when the game is reported
 * blacklisted; on error it only prints the message.
 */
using UnityEngine;

public class Blaclisted : MonoBehaviour
{
    public GameObject Panel;


    private void Start()
    {
        Idnet.I.Protection((protectionException) =>
        {
            if (protectionException == null)
            {
                if (Idnet.I.IsBlacklisted)
                {
                    Panel.SetActive(true);
                }
            }
            else
            {
                print(protectionException.Message);
            }
        });
    }

    void Update()
    {
    }
}
