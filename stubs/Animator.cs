// Stand-in for Unity's Animator. There are no clips to play; what the scripts need of them are the
// animation events, which the scene declares with AddClipEvent: a trigger (or entering the default
// state when the animator is enabled) sends a method, with an int argument, to the animator's object
// after some seconds. Pending events end when the animator is disabled.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [Serializable]
        public class ClipEvent
        {
            public string trigger;
            public float seconds;
            public string method;
            public int argument;
        }

        public List<ClipEvent> clipEvents = new List<ClipEvent>();
        readonly List<KeyValuePair<float, ClipEvent>> pending = new List<KeyValuePair<float, ClipEvent>>();

        // Stand-in only. A null trigger stands for the default state entered on enable.
        public void AddClipEvent(string trigger, float seconds, string method, int argument = 0)
        {
            clipEvents.Add(new ClipEvent { trigger = trigger, seconds = seconds, method = method, argument = argument });
        }

        public void SetTrigger(string name)
        {
            if (isActiveAndEnabled)
                Schedule(name);
        }

        void Schedule(string trigger)
        {
            foreach (ClipEvent clipEvent in clipEvents)
                if (clipEvent.trigger == trigger)
                    pending.Add(new KeyValuePair<float, ClipEvent>(Time.time + clipEvent.seconds, clipEvent));
        }

        void OnEnable()
        {
            Schedule(null);
        }

        void OnDisable()
        {
            pending.Clear();
        }

        void Update()
        {
            foreach (KeyValuePair<float, ClipEvent> due in pending.ToArray())
            {
                if (Time.time < due.Key || !pending.Remove(due))
                    continue;
                foreach (MonoBehaviour receiver in gameObject.GetComponents<MonoBehaviour>())
                {
                    MethodInfo method = receiver.GetType().GetMethod(due.Value.method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (method == null)
                        continue;
                    try
                    {
                        method.Invoke(receiver, method.GetParameters().Length == 1 ? new object[] { due.Value.argument } : null);
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.LogException(e.InnerException);
                    }
                }
            }
        }
    }
}
