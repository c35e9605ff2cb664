// Stand-in for the Unity engine: only the few members that the game's scripts use, so that
// they build and run outside Unity. It is not the engine and renders nothing.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        // The engine's object test: true when the object exists.
        public static implicit operator bool(Object obj)
        {
            return !(obj is null);
        }
    }

    public class MonoBehaviour : Object
    {
    }

    public class GameObject : Object
    {
        // Creates the component and runs its Awake, as the engine does when a scene loads.
        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            var component = new T();
            typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
            return component;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
