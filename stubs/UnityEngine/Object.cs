// A plain stand-in for the Unity engine: objects, components, behaviours, time, input and the log.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        static readonly List<(Object target, float time)> destroyed = new List<(Object, float)>();

        public string name { get; set; }

        /// <summary>
        /// Only GameObjects leave the scene: RemoveDestroyed casts to GameObject, so a destroyed
        /// component stays attached, unlike Unity, which removes it.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => destroyed.Add((obj, Time.time + t));

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var component in original.components) copy.components.Add(component.CopyTo(copy));
            return copy;
        }

        // At the end of a frame, objects destroyed by then leave the scene.
        internal static void RemoveDestroyed()
        {
            foreach (var due in destroyed.Where(d => d.time <= Time.time)) SceneManager.objects.Remove(due.target as GameObject);
            destroyed.RemoveAll(d => d.time <= Time.time);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // The scripts' message methods are private, so they are found by name.
        internal void Send(string message, params object[] args)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; } = new Transform();
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public GameObject(string name)
        {
            this.name = name;
            SceneManager.objects.Add(this);
        }

        // A prefab: an object kept out of the scene, with no messages and no contacts, that Instantiate copies in.
        public static GameObject CreatePrefab(string name)
        {
            var prefab = new GameObject(name);
            SceneManager.objects.Remove(prefab);
            return prefab;
        }

        public static GameObject Find(string name) => SceneManager.objects.FirstOrDefault(o => o.name == name);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable is sent here, unlike Unity, which calls Awake as the component
            // is added; Start only comes in the next RunFrame.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        internal void Send(string message, object arg)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList()) behaviour.Send(message, arg);
        }
    }

    public class Transform
    {
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 right => new Vector3(rotation.w * rotation.w - rotation.z * rotation.z, 2 * rotation.z * rotation.w, 0);
        public Vector3 up => new Vector3(-2 * rotation.z * rotation.w, rotation.w * rotation.w - rotation.z * rotation.z, 0);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    // One frame is one fixed step.
    public static class Time
    {
        public static float deltaTime => fixedDeltaTime;
        public static float fixedDeltaTime => 0.02f;
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        // No renderer: a ray is not drawn.
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    // The host sets the axes and presses the buttons; a press is down during the next frame only.
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<string> pressed = new HashSet<string>(), down = new HashSet<string>();

        /// <summary>
        /// An axis never set reads 0 here, while Unity throws for an axis not defined in its input
        /// settings; an unknown button likewise just reads false.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static void SetAxisRaw(string axisName, float value) => axes[axisName] = value;
        public static void PressButton(string buttonName) => pressed.Add(buttonName);

        internal static void NextFrame()
        {
            down = pressed;
            pressed = new HashSet<string>();
        }
    }
}
