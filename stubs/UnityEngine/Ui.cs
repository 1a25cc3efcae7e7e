// Stand-in for the Unity engine: UI components, events, pointer handlers and TextMeshPro's text.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }

    public class UnityEvent<T0>
    {
        UnityAction<T0> calls;
        public void AddListener(UnityAction<T0> call) => calls += call;
        public void Invoke(T0 arg0) => calls?.Invoke(arg0);
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1f;
        public Sprite sprite;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Toggle : Behaviour
    {
        public class ToggleEvent : Events.UnityEvent<bool> { }

        bool on;
        ToggleGroup inGroup;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public ToggleGroup group
        {
            get => inGroup;
            set
            {
                // Joining a group while this toggle is on leaves the group's other toggles
                // unchanged in this stub, unlike Unity, which turns them off when an active toggle
                // that is on joins a group.
                inGroup?.toggles.Remove(this);
                inGroup = value;
                value?.toggles.Add(this);
            }
        }

        // A change raises onValueChanged; setting the same value raises nothing. In a group, turning
        // one on turns the others off first; the only one on stays on unless the group allows none.
        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value || inGroup != null && !inGroup.allowSwitchOff && !inGroup.toggles.Any(t => t != this && t.on);
                if (on && inGroup != null)
                    foreach (var other in inGroup.toggles.Where(t => t != this)) other.isOn = false;
                onValueChanged.Invoke(on);
            }
        }
    }

    public class ToggleGroup : Behaviour
    {
        public bool allowSwitchOff;
        internal readonly List<Toggle> toggles = new List<Toggle>();
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
    }
}
