// Stand-in for the Unity engine, which cannot run here: only the members that the game's scripts
// call. No scene is ever loaded, so DontDestroyOnLoad has nothing to do.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<Object> live = new List<Object>();
        bool destroyed;

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)live.Find(o => o is T);
        }

        /// <summary>
        /// Destroys at once in this stub, unlike Unity, which defers the destruction until after
        /// the current frame's update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            live.Remove(obj);
            if (obj is GameObject gameObject)
                gameObject.components.ForEach(Destroy);
        }

        public static void DontDestroyOnLoad(Object target)
        {
        }

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            return a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject()
        {
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            live.Add(component);
            typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
        /// <summary>
        /// A new transform's rotation is an all-zero quaternion in this stub, unlike Unity, where
        /// it starts as the identity rotation.
        /// </summary>
        public Quaternion rotation { get; set; }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString()
        {
            return $"({x}, {y}, {z})";
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; }
    }
}
