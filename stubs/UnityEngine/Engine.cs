// Stand-in for Unity's player loop (not Unity API): scene registry, lifecycle messages, coroutines and the frame driver.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static int frame;
        internal static double time;
        /// <summary>Seconds let pass while paused: they count in real time only.</summary>
        internal static double background;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        public static List<Exception> Exceptions { get; } = new List<Exception>();

        /// <summary>
        /// The app is in the background: no frame, Update or coroutine runs.
        /// </summary>
        public static bool Paused { get; private set; }

        public static void Reset()
        {
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            Input.Clear();
            frame = 0;
            time = 0;
            background = 0;
            Paused = false;
            Time.deltaTime = 0f;
            Exceptions.Clear();
            PlayerPrefs.Unload();
        }

        /// <summary>
        /// Each frame sends only Start and Update, then resumes coroutines; Unity also sends
        /// OnEnable, FixedUpdate, LateUpdate, OnDisable and OnDestroy, which never run in this
        /// stub.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            if (Paused)
            {
                return;
            }
            frame++;
            time += deltaTime;
            Time.deltaTime = deltaTime;
            Input.BeginFrame();
            MonoBehaviour[] current = behaviours.ToArray();
            foreach (MonoBehaviour behaviour in current)
            {
                if (behaviour.awoken && !behaviour.started && IsRunning(behaviour))
                {
                    behaviour.started = true;
                    CallLifecycle(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in current)
            {
                if (behaviour.started && IsRunning(behaviour))
                {
                    CallLifecycle(behaviour, "Update");
                }
            }
            ResumeRoutines();
            Input.EndFrame();
        }

        public static void Run(float seconds, float step)
        {
            if (Paused)
            {
                background += seconds;
            }
            int frames = (int)Math.Ceiling(seconds / step - 1e-4);
            for (int i = 0; i < frames; i++)
            {
                Frame(step);
            }
        }

        public static void Touch(Vector2 screenPosition)
        {
            Input.QueueTouch(screenPosition);
        }

        public static void Click(Vector2 screenPosition)
        {
            Input.QueueClick(screenPosition);
        }

        public static void KeyDown(KeyCode key)
        {
            Input.QueueKey(key);
        }

        public static void ApplicationPause(bool paused)
        {
            Paused = paused;
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                MethodInfo method = FindMethod(behaviour.GetType(), "OnApplicationPause", 1);
                if (method != null && behaviour.awoken && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, method, new object[] { paused });
                }
            }
        }

        internal static void Register(MonoBehaviour behaviour)
        {
            behaviours.Add(behaviour);
            if (behaviour.gameObject.activeInHierarchy)
            {
                behaviour.awoken = true;
                CallLifecycle(behaviour, "Awake");
            }
        }

        internal static void ActivationChanged(bool wasActive, bool nowActive)
        {
            if (!wasActive && nowActive)
            {
                foreach (MonoBehaviour behaviour in behaviours.ToArray())
                {
                    if (!behaviour.awoken && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
                    {
                        behaviour.awoken = true;
                        CallLifecycle(behaviour, "Awake");
                    }
                }
            }
            else if (wasActive && !nowActive)
            {
                foreach (Routine routine in routines)
                {
                    if (!routine.owner.gameObject.activeInHierarchy)
                    {
                        routine.done = true;
                    }
                }
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body, string name)
        {
            if (body == null)
            {
                return null;
            }
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var routine = new Routine { owner = owner, body = body, name = name };
            routines.Add(routine);
            Step(routine);
            return routine.handle;
        }

        internal static void StopRoutines(MonoBehaviour owner, string name, IEnumerator body)
        {
            foreach (Routine routine in routines)
            {
                if (routine.owner == owner && (name == null || routine.name == name) && (body == null || routine.body == body))
                {
                    routine.done = true;
                }
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            if (methods.TryGetValue((type, name, parameterCount), out MethodInfo found))
            {
                return found;
            }
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(flags))
                {
                    if (method.Name == name && method.GetParameters().Length == parameterCount)
                    {
                        found = method;
                        break;
                    }
                }
            }
            methods[(type, name, parameterCount)] = found;
            return found;
        }

        internal static object Call(MonoBehaviour behaviour, MethodInfo method, object[] arguments)
        {
            try
            {
                return method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
            catch (Exception e)
            {
                Report(e);
                return null;
            }
        }

        internal static void Report(Exception e)
        {
            Console.Error.WriteLine("Exception: " + e);
            Exceptions.Add(e);
        }

        static bool IsRunning(MonoBehaviour behaviour)
        {
            return behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;
        }

        static void CallLifecycle(MonoBehaviour behaviour, string name)
        {
            MethodInfo method = FindMethod(behaviour.GetType(), name, 0);
            if (method != null && Call(behaviour, method, null) is IEnumerator routine)
            {
                StartRoutine(behaviour, routine, null);
            }
        }

        static void ResumeRoutines()
        {
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.done || routine.lastFrame >= frame)
                {
                    continue;
                }
                if (routine.owner.destroyed || !routine.owner.gameObject.activeInHierarchy)
                {
                    routine.done = true;
                    continue;
                }
                if ((routine.waitFor == null || routine.waitFor.done) && time + 1e-5 >= routine.resumeAt)
                {
                    Step(routine);
                }
            }
            routines.RemoveAll(routine => routine.done);
        }

        static void Step(Routine routine)
        {
            routine.lastFrame = frame;
            routine.resumeAt = 0;
            routine.waitFor = null;
            bool more;
            try
            {
                more = routine.body.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (!more || routine.done)
            {
                routine.done = true;
                return;
            }
            object current = routine.body.Current;
            // Only WaitForSeconds and Coroutine are waited on; any other yielded value resumes
            // next frame, whereas Unity also honours instructions such as WaitForEndOfFrame and
            // CustomYieldInstruction.
            if (current is WaitForSeconds wait)
            {
                routine.resumeAt = time + wait.seconds;
            }
            else if (current is Coroutine other)
            {
                routine.waitFor = other.routine;
            }
        }

        internal sealed class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            internal string name;
            internal int lastFrame;
            internal bool done;
            internal double resumeAt;
            internal Routine waitFor;
            internal Coroutine handle;

            internal Routine()
            {
                handle = new Coroutine(this);
            }
        }
    }
}
