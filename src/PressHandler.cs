using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class PressHandler : MonoBehaviour, IPointerDownHandler
{
    [System.Serializable]
    public class ButtonPressEvent : UnityEvent {}

    public ButtonPressEvent OnPress = new ButtonPressEvent();

    public void OnPointerDown(PointerEventData eventData)
    {
            OnPress.Invoke();
    }

}
