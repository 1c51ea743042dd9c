// Stand-in for the engine's UI, events, pointer interfaces and scene namespace (the engine is a host
// that is not rebuilt; nothing is drawn): the state the game sets and reads, and listeners called.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();

        public void AddListener(Action call)
        {
            listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke()
        {
            foreach (Action call in listeners.ToArray()) call();
        }
    }

    public class UnityEvent<T>
    {
        readonly List<Action<T>> listeners = new List<Action<T>>();

        public void AddListener(Action<T> call)
        {
            listeners.Add(call);
        }

        public void RemoveListener(Action<T> call)
        {
            listeners.Remove(call);
        }

        public void Invoke(T arg)
        {
            foreach (Action<T> call in listeners.ToArray()) call(arg);
        }
    }

    public class UnityEvent<T0, T1, T2>
    {
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    // The scripts import this namespace; there is one scene and nothing here is called.
    public static class SceneManager
    {
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class ScrollRect : Behaviour
    {
        public Vector2 normalizedPosition;
    }
}

namespace UnityEngine
{
    // Stands in for the Android app that hosts the game: a call is printed and kept for tests.
    public class AndroidJavaObject
    {
        protected readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public override string ToString()
        {
            return className;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public static readonly List<string> calls = new List<string>();

        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject(className + "." + fieldName);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            string call = "android: " + className + "." + methodName + "(" + string.Join(", ", args) + ")";
            Console.WriteLine(call);
            calls.Add(call);
        }
    }
}
