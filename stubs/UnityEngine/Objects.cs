// Stand-in for the Unity engine (not the engine): its object tree, components and frame loop,
// working as the engine runs them, so that the game's scripts run outside Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static void Destroy(Object obj) => (obj as GameObject)?.Remove();

        // The stand-in never loads another scene, so every object already lives on.
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool destroyed;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
                behaviour.Awaken();
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        internal void Remove()
        {
            destroyed = true;
            Engine.objects.Remove(this);
            foreach (var child in transform.children.ToList())
                child.gameObject.Remove();
            transform.SetParent(null);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
        private readonly List<(IEnumerator routine, int frame)> coroutines = new List<(IEnumerator, int)>();

        /// <summary>
        /// Runs the routine to its first yield now; each yield then waits one frame.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add((routine, Engine.frameCount));
        }

        internal void Awaken()
        {
            awoken = true;
            Send("Awake");
        }

        internal void StepCoroutines()
        {
            foreach (var coroutine in coroutines.ToList())
                if (coroutine.frame < Engine.frameCount && gameObject.activeInHierarchy && !coroutine.routine.MoveNext())
                    coroutines.Remove(coroutine);
        }

        /// <summary>
        /// Calls the script's message method (Awake, Start, Update, OnGUI) where it has one.
        /// </summary>
        internal void Send(string message)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Transform parent => parentTransform;
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        /// <summary>
        /// Finds a descendant by the names on its path, such as "Score/Text", inactive ones too.
        /// </summary>
        public Transform Find(string path)
        {
            var found = this;
            foreach (var childName in path.Split('/'))
                if ((found = found.children.FirstOrDefault(c => c.name == childName)) == null)
                    return null;
            return found;
        }
    }

    /// <summary>
    /// Stand-in only: the host's part, for the example and the tests.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(string text, Color color)> drawing = new List<(string, Color)>();
        internal static int frameCount;
        private static bool tapPending;

        /// <summary>
        /// The labels that OnGUI drew in the last frame, with the GUI colour of each.
        /// </summary>
        public static IReadOnlyList<(string text, Color color)> Labels { get; private set; } = new List<(string, Color)>();

        /// <summary>
        /// A tap on the screen, which Input reports in the next frame.
        /// </summary>
        public static void Tap() => tapPending = true;

        public static void Frame(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Input.mouseDown = tapPending;
            tapPending = false;

            ForEachActive(b => { if (!b.awoken) b.Awaken(); });
            ForEachActive(b => { if (!b.started) { b.started = true; b.Send("Start"); } });
            ForEachActive(b => { if (b.started) b.Send("Update"); });
            ForEachActive(b => b.StepCoroutines());
            drawing.Clear();
            ForEachActive(b => b.Send("OnGUI"));
            Labels = drawing.ToList();
        }

        /// <summary>
        /// Ends the running game: every object goes, and the next launch reads the saved prefs anew.
        /// </summary>
        public static void Clear()
        {
            foreach (var gameObject in objects.ToList())
                gameObject.Remove();
            Labels = new List<(string, Color)>();
            tapPending = false;
            PlayerPrefs.values = null;
            Social.Active = null;
        }

        private static void ForEachActive(Action<MonoBehaviour> action)
        {
            foreach (var behaviour in objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
                if (behaviour.gameObject.activeInHierarchy)
                    action(behaviour);
        }
    }
}
