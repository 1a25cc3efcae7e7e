/*
 * Ends the level when the player tagged MainPlayer enters this trigger: it sets the player's
 * restarting flag and shows the end panel held by RuntimeManager.
 */
using System.Collections;
using UnityEngine;

public class RuntimeLevelCompleted : MonoBehaviour
{
    public FPSPlayer Player;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(4f);
        Player = GameObject.FindGameObjectWithTag("MainPlayer").GetComponent<FPSPlayer>();
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("MainPlayer"))
        {
            Player.restarting = true;
            RuntimeManager.Manager.EndPanel.SetActive(true);
        }
    }
}
