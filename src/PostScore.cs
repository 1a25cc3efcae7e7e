/*
 * On click, posts GameManager's score to the leaderboard and then opens it, logging the player in
 * first when needed. The OpenPanel flag is set at the start of every click. It is cleared when the
 * post ends, whether or not it succeeds, or at once when the login does not succeed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PostScore : MonoBehaviour, IPointerClickHandler
{
    void OnEnable()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Check.OpenPanel = true;
        if (Idnet.User.LoggedIn())
        {
            Idnet.I.PostHighscore(GameManager.Manager.Scores, "LEADERBOARD",
                (score, postHighscoreException) =>
                {
                    if (postHighscoreException == null)
                    {
                        Idnet.I.Leaderboard("LEADERBOARD");
                        Check.OpenPanel = false;
                    }
                    else
                    {
                        // A failed post is only logged; the leaderboard is not shown.
                        Debug.Log("Posting score failed " + postHighscoreException);
                        Check.OpenPanel = false;
                    }
                });
        }
        else
        {
            Idnet.I.Login(loginRegisterException =>
            {
                if (Idnet.User.LoggedIn())
                {
                    // A login made here also switches the SDK to online saving and sets Check.CK,
                    // so SaveSystem skips its save choice the next time it is enabled while the
                    // player is logged in.
                    Idnet.I.CurrentMode = Idnet.GameMode.OnlineSave;
                    Check.CK = true;
                    Idnet.I.PostHighscore(GameManager.Manager.Scores, "LEADERBOARD",
                        (score, postHighscoreException) =>
                        {
                            if (postHighscoreException == null)
                            {
                                Idnet.I.Leaderboard("LEADERBOARD");
                                Check.OpenPanel = false;
                            }
                            else
                            {
                                Debug.Log("Posting score failed " + postHighscoreException);
                                Check.OpenPanel = false;
                            }
                        });
                }
                else
                {
                    Check.OpenPanel = false;
                }
            });
        }
    }
}
