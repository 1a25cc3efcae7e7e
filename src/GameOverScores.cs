/*
 * Empty component whose enable and per-frame hooks do nothing.
 */
using UnityEngine;

public class GameOverScores : MonoBehaviour
{

    void OnEnable()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
