/*
 * Quits the application when the object this is on receives a pointer click from the UI event
 * system.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ExitGame : MonoBehaviour,IPointerClickHandler
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Application.Quit();
    }
}
