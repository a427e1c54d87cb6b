// A stand-in for the Unity engine: objects, components, time and the console.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object tests false, as in Unity.
        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        // The object leaves the scene at the end of the frame.
        public static void Destroy(Object obj) => Engine.doomed.Add(obj);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!required.type.IsAbstract && !components.Exists(required.type.IsInstanceOfType))
                    AddComponent(required.type);
            }
            // Unlike Unity, which calls a new MonoBehaviour's Awake inside AddComponent, this only
            // creates the instance; Awake and Start wait for the next Engine.Step.
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => (T)(object)components.Find(c => c is T);

        public bool CompareTag(string tag) => this.tag == tag;

        public void SendMessage(string methodName) => Engine.Send(this, methodName, null);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Transform : Component
    {
        Transform parent;
        Vector3 local;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Vector3 eulerAngles;

        // A child keeps its local position, mirrored by the sign of its parent's scale.
        public Vector3 position
        {
            // Unity applies the parent's rotation and full scale to a child's position; this stub
            // uses only the sign of each parent scale axis, ignoring rotation and scale size.
            get { return parent == null ? local : parent.position + parent.Mirror(local); }
            set { local = parent == null ? value : parent.Mirror(value - parent.position); }
        }

        public Vector3 right => new Vector3((float)Math.Cos(eulerAngles.z * Math.PI / 180), (float)Math.Sin(eulerAngles.z * Math.PI / 180), 0f);

        public void SetParent(Transform parent)
        {
            Vector3 world = position;
            this.parent = parent;
            position = world;
        }

        Vector3 Mirror(Vector3 v) => new Vector3(v.x * Math.Sign(localScale.x), v.y * Math.Sign(localScale.y), v.z);
    }

    public class MonoBehaviour : Component
    {
        // 0 until Awake, 1 until Start, then 2.
        internal int stage;

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

        public void Invoke(string methodName, float time) => Engine.timers.Add((this, methodName, null, Time.time + time));

        public void CancelInvoke(string methodName) => Engine.timers.RemoveAll(t => t.owner == this && t.name == methodName);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type requiredComponent)
        {
            type = requiredComponent;
        }
    }

    // Scaled time: at a timeScale of 0 it stands still.
    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>
        /// Every frame lasts a fixed 0.02 s here, times timeScale, whereas Unity's deltaTime is the
        /// measured length of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f * timeScale;
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // The Scene view: each shape is one line on standard output.
    public static class Gizmos
    {
        public static Color color = new Color(1f, 1f, 1f, 1f);

        public static void DrawCube(Vector3 center, Vector3 size) => Console.WriteLine($"Gizmos.DrawCube {center} {size} {color}");

        public static void DrawWireSphere(Vector3 center, float radius) => Console.WriteLine($"Gizmos.DrawWireSphere {center} {radius:F2} {color}");
    }

    // Nothing is drawn: Play keeps the state's name.
    public class Animator : Component
    {
        public string state;

        public void Play(string stateName) => state = stateName;
    }

    public class TrailRenderer : Component
    {
        public bool emitting;
    }

    public class Canvas : Component
    {
        public bool enabled = true;
    }

    public class AudioSource : Component
    {
    }
}
