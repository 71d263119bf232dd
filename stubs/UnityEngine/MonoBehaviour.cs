// Stand-in for Unity's UnityEngine.MonoBehaviour: scripted behaviour with lifecycle messages and coroutines.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartRoutine(this, routine, null);
        }

        public Coroutine StartCoroutine_Auto(IEnumerator routine)
        {
            return Engine.StartRoutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartNamed(methodName, false, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            return StartNamed(methodName, true, value);
        }

        public void StopCoroutine(string methodName)
        {
            Engine.StopRoutines(this, methodName, null);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.StopRoutines(this, null, routine);
        }

        Coroutine StartNamed(string methodName, bool hasValue, object value)
        {
            MethodInfo method = Engine.FindMethod(GetType(), methodName, hasValue ? 1 : 0);
            if (method == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object result = method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, hasValue ? new[] { value } : null, null);
            // Here a method that returns IEnumerable is also started, through its enumerator,
            // while Unity starts a coroutine by name only from a method that returns IEnumerator.
            IEnumerator routine = result as IEnumerator ?? (result as IEnumerable)?.GetEnumerator();
            return Engine.StartRoutine(this, routine, methodName);
        }
    }
}
