/*
 * When an object tagged Player enters this trigger, shows the end-game panel and sets the
 * restarting flag of the player assigned in the inspector.
 */
using UnityEngine;

public class LevelComplete : MonoBehaviour
{
    public GameObject EndGamePanel;
    public FPSPlayer Player;

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            
            Player.restarting = true;
            EndGamePanel.SetActive(true);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
