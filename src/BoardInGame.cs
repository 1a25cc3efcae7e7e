/*
 * Opens the id.net leaderboard when clicked, with no callback and without setting the
 * Check.OpenPanel guard that the menu buttons use.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BoardInGame : MonoBehaviour, IPointerClickHandler
{
    // Start is called before the first frame update
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        Idnet.I.Leaderboard("LEADERBOARD");
    }
}
