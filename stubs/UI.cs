// Engine stand-in, not the engine's UI packages: the members of UnityEngine.UI, TMPro,
// UnityEngine.Events and UnityEngine.EventSystems that the scripts in src/, the scene builder, the
// player and the tests call, written from those calls. Nothing is drawn.
using System.Collections.Generic;
using TMPro;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);
        public void Invoke() { foreach (var call in calls.ToArray()) call(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);
        public void Invoke(T0 arg0) { foreach (var call in calls.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Component
    {
        public bool interactable = true;
        /// <summary>
        /// Always the Image on the control's own object, looked up on each read. Unity's
        /// Selectable.image returns the targetGraphic assigned to the control, which can sit on
        /// another object.
        /// </summary>
        public Image image => GetComponent<Image>();

        /// <summary>A value setter: raises the control's change event only when the value changes.</summary>
        protected static void Change<T>(ref T field, T value, UnityEvent<T> changed)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return;
            field = value;
            changed.Invoke(value);
        }
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new();
    }

    public class Toggle : Selectable
    {
        bool on;
        public UnityEvent<bool> onValueChanged = new();
        public bool isOn { get => on; set => Change(ref on, value, onValueChanged); }
    }

    public class Slider : Selectable
    {
        float current;
        public UnityEvent<float> onValueChanged = new();
        public float value { get => current; set => Change(ref current, value, onValueChanged); }
    }
}

namespace TMPro
{
    using UnityEngine.UI;

    public class TextMeshProUGUI : Graphic
    {
        public string text = "";
    }

    public class TMP_Dropdown : Selectable
    {
        int current;
        public UnityEvent<int> onValueChanged = new();
        public int value { get => current; set => Change(ref current, value, onValueChanged); }
    }

    public class TMP_InputField : Selectable
    {
        string current = "";
        /// <summary>The child text that shows the field's text.</summary>
        public TextMeshProUGUI textComponent;
        public UnityEvent<string> onValueChanged = new(), onSelect = new(), onDeselect = new();

        public string text
        {
            get => current;
            set
            {
                if (textComponent != null) textComponent.text = value;
                Change(ref current, value, onValueChanged);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }
        internal bool pointerOver;
        public GameObject currentSelectedGameObject { get; private set; }

        void OnEnable() => current = this;

        /// <summary>
        /// Returns the flag the player sets (on for a click, off for a swipe), whereas Unity
        /// raycasts for what is under the pointer.
        /// </summary>
        public bool IsPointerOverGameObject() => pointerOver;

        /// <summary>Selecting an object deselects the one selected before; input fields are told both.</summary>
        internal void Select(GameObject target)
        {
            if (target == currentSelectedGameObject) return;
            var before = currentSelectedGameObject?.GetComponent<TMP_InputField>();
            currentSelectedGameObject = target;
            before?.onDeselect.Invoke(before.text);
            var field = target.GetComponent<TMP_InputField>();
            field?.onSelect.Invoke(field.text);
        }
    }

    public class PointerEventData
    {
        public Vector2 position, pressPosition;
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
