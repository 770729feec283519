// Stand-in for Unity's player loop: the lifecycle calls (Awake, OnEnable, Start, Update, LateUpdate,
// OnDisable), coroutines, Time and Input. PlayerLoop.Frame runs one frame at a fixed step; the start
// (play/) calls it, and a console line is printed for an exception as Unity's console does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public const float Step = 1f / 30f;

        static List<Behaviour> behaviours = new List<Behaviour>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Runs whole frames for the given seconds of game time.
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Step);
            for (int i = 0; i < frames; i++)
                Frame();
        }

        public static void Frame()
        {
            // Every frame advances by the fixed Step, so Run(1) runs 30 frames and Time.time grows
            // by one second; in Unity, deltaTime is the measured time since the previous frame.
            Time.deltaTime = Step;
            Time.time += Step;
            Behaviour[] current = behaviours.ToArray();
            foreach (Behaviour behaviour in current)
            {
                if (behaviour.isActiveAndEnabled && !behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (Behaviour behaviour in current)
                if (behaviour.started && behaviour.isActiveAndEnabled)
                    Call(behaviour, "Update");
            foreach (Coroutine coroutine in coroutines.ToArray())
                if (coroutines.Contains(coroutine) && Time.time >= coroutine.resumeAt)
                    Resume(coroutine);
            DG.Tweening.Core.TweenManager.Update(Step);
            foreach (Behaviour behaviour in current)
                if (behaviour.started && behaviour.isActiveAndEnabled)
                    Call(behaviour, "LateUpdate");
            Input.EndFrame();
        }

        // Forgets the objects of an earlier scene, so that a new one can be built in the same process.
        public static void Clear()
        {
            behaviours = new List<Behaviour>();
            coroutines = new List<Coroutine>();
            DG.Tweening.Core.TweenManager.Clear();
        }

        internal static void Register(Behaviour behaviour)
        {
            behaviours.Add(behaviour);
        }

        internal static void Activate(Behaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            if (behaviour.isActiveAndEnabled && !behaviour.enabledCalled)
            {
                behaviour.enabledCalled = true;
                Call(behaviour, "OnEnable");
            }
        }

        internal static void Deactivate(Behaviour behaviour, bool objectDeactivated)
        {
            if (objectDeactivated)
                coroutines.RemoveAll(c => c.owner == behaviour);
            if (!behaviour.enabledCalled)
                return;
            behaviour.enabledCalled = false;
            Call(behaviour, "OnDisable");
        }

        // Called when an object's activeSelf or parent has changed.
        internal static void HierarchyChanged(GameObject gameObject, bool wasActive)
        {
            bool active = gameObject.activeInHierarchy;
            if (active != wasActive)
                Propagate(gameObject, active);
        }

        static void Propagate(GameObject gameObject, bool active)
        {
            foreach (Component component in gameObject.components.ToArray())
            {
                if (!(component is Behaviour behaviour) || gameObject.activeInHierarchy != active)
                    continue;
                if (active)
                    Activate(behaviour);
                else
                    Deactivate(behaviour, true);
            }
            foreach (Transform child in gameObject.transform.children.ToArray())
                if (child.gameObject.activeSelf && child.parent == gameObject.transform)
                    Propagate(child.gameObject, active);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Resume(coroutine);
            return coroutine;
        }

        static void Resume(Coroutine coroutine)
        {
            bool running;
            try
            {
                running = coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                running = false;
            }
            if (!running)
            {
                coroutines.Remove(coroutine);
                return;
            }
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            // A null yield resumes in the next frame.
            coroutine.resumeAt = Time.time + (wait == null ? Step / 2 : wait.seconds);
        }

        static void Call(Behaviour behaviour, string name)
        {
            Type type = behaviour.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != null && t != typeof(Behaviour); t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, name)] = method;
            }
            if (method == null)
                return;
            try
            {
                method.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    /// <summary>
    /// Only Escape is defined here, while Unity's KeyCode has a member for every key.
    /// </summary>
    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        // Set by the start to where the pointer is.
        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return pressed.Contains(key);
        }

        // Stand-in only: the key is down during the next frame.
        public static void PressKey(KeyCode key)
        {
            pressed.Add(key);
        }

        internal static void EndFrame()
        {
            pressed.Clear();
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// One fixed instance that is not looked up in the scene, whereas Unity's Camera.main finds
        /// an enabled camera tagged MainCamera and gives null when there is none.
        /// </summary>
        public static Camera main { get; } = new Camera();

        // The screen and the world share one space here.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Gives the position back unchanged, whereas Unity's camera maps screen pixels into
            // the world through its projection, using z as the distance from the camera.
            return position;
        }
    }
}
