// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): images, texts
// and buttons keep their state for the start to show and press; the drag and drop interfaces are
// called by the start's drag command.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        List<UnityAction> calls;

        public void AddListener(UnityAction call)
        {
            (calls ??= new List<UnityAction>()).Add(call);
        }

        public void Invoke()
        {
            if (calls != null)
                foreach (UnityAction call in calls.ToArray())
                    call();
        }
    }

    public class UnityEvent<T0>
    {
        List<UnityAction<T0>> calls;

        public void AddListener(UnityAction<T0> call)
        {
            (calls ??= new List<UnityAction<T0>>()).Add(call);
        }

        public void Invoke(T0 arg0)
        {
            if (calls != null)
                foreach (UnityAction<T0> call in calls.ToArray())
                    call(arg0);
        }
    }

    public class UnityEvent<T0, T1>
    {
        List<UnityAction<T0, T1>> calls;

        public void AddListener(UnityAction<T0, T1> call)
        {
            (calls ??= new List<UnityAction<T0, T1>>()).Add(call);
        }

        public void Invoke(T0 arg0, T1 arg1)
        {
            if (calls != null)
                foreach (UnityAction<T0, T1> call in calls.ToArray())
                    call(arg0, arg1);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public bool raycastTarget = true;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        [SerializeField] float _fillAmount = 1;

        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = Mathf.Clamp(value, 0, 1); }
        }

        // Images have no size in this stand-in, so there is nothing to fit to the sprite.
        public void SetNativeSize()
        {
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        /// <summary>
        /// Only stored: nothing here stops onClick while it is false, whereas Unity's Button
        /// ignores pointer clicks when it is not interactable.
        /// </summary>
        public bool interactable = true;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IEventSystemHandler
    {
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public interface IDropHandler : IEventSystemHandler
    {
        void OnDrop(PointerEventData eventData);
    }
}
