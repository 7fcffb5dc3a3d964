// Stand-in for the Unity engine's UI (Text, InputField, Button) and Events (UnityEvent): no canvas
// is drawn; the host clicks buttons and types into fields.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class InputField : Component
    {
        string value = "";
        public UnityEvent onValueChanged = new UnityEvent();

        public string text
        {
            get { return value; }
            set { if (this.value == value) return; this.value = value; onValueChanged.Invoke(); }
        }
    }

    public class Button : Component
    {
        /// <summary>The selected button, as the event system holds it.</summary>
        public static Button selected;
        public UnityEvent onClick = new UnityEvent();
        public void Select() { selected = this; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }

        /// <summary>A copy whose calls on objects go to what map gives for them, as Instantiate needs.</summary>
        internal UnityEvent Copy(Func<object, object> map)
        {
            var e = new UnityEvent();
            foreach (UnityAction c in calls)
                e.calls.Add(c.Target is Object o ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), map(o), c.Method) : c);
            return e;
        }
    }
}
