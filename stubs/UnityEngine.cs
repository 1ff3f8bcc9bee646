// A plain stand-in for the Unity engine: only the UnityEngine members that src/ calls, and a frame
// loop (Engine) that plays the engine's part for the host. Nothing is drawn; there is no physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side: runs frames, clicks objects, and builds the scene that LoadScene names.
    /// </summary>
    public static class Engine
    {
        public static Action<string> BuildScene;
        public static bool QuitCalled;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine, float resumeAt)> coroutines = new();

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds;
            Time.time += seconds;
            foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (!behaviour.started && behaviour.gameObject.Live)
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
                if (behaviour.gameObject.Live)
                {
                    behaviour.Send("Update");
                }
            }
            foreach (var due in coroutines.Where(c => c.resumeAt <= Time.time).ToArray())
            {
                coroutines.Remove(due);
                if (due.owner.gameObject.Live)
                {
                    Resume(due.owner, due.routine);
                }
            }
        }

        public static void Click(GameObject gameObject)
        {
            // In this stub every behaviour on the object gets OnMouseUp whether or not it has a
            // collider; Unity sends it only to objects with a collider, after a press and release
            // over them.
            foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                if (gameObject.Live)
                {
                    behaviour.Send("OnMouseUp");
                }
            }
        }

        // Runs a coroutine to its next yield: WaitForSeconds resumes it that much later, null next frame.
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                float wait = routine.Current is WaitForSeconds delay ? delay.seconds : 0f;
                coroutines.Add((owner, routine, Time.time + wait));
            }
        }
    }

#pragma warning disable CS0660, CS0661
    public class Object
    {
        internal virtual bool Destroyed => false;

        // The engine's null check: a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) =>
            a is null || a.Destroyed ? b is null || b.Destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The copy here starts active whatever the original's state and gets no children; in
            // Unity a copy keeps the original's active state and its child objects.
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var component in original.components)
            {
                copy.components.Add(component.CloneFor(copy));
            }
            return copy;
        }

        public static void Destroy(GameObject gameObject)
        {
            // Here the object is gone at once and compares equal to null right away; Unity
            // destroys it only after the current Update loop.
            gameObject.destroyed = true;
            Engine.objects.Remove(gameObject);
        }

        public static T[] FindObjectsOfType<T>() where T : Component =>
            Engine.objects.Where(o => o.Live).SelectMany(o => o.components.OfType<T>()).ToArray();
    }
#pragma warning restore CS0660, CS0661

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        internal override bool Destroyed => destroyed;
        internal bool Live => !destroyed && activeSelf;
        public void SetActive(bool value) => activeSelf = value;

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.Live && o.name == name);

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool Destroyed => gameObject.destroyed;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;

        // A copy with the same field values, for Instantiate.
        internal virtual Component CloneFor(GameObject owner)
        {
            var clone = (Component)MemberwiseClone();
            clone.gameObject = owner;
            return clone;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        internal override Component CloneFor(GameObject owner)
        {
            var clone = (MonoBehaviour)base.CloneFor(owner);
            clone.started = false;
            return clone;
        }

        // Start, Update and OnMouseUp are private in src/, so the engine calls them by name.
        internal void Send(string message) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        private readonly List<Transform> children = new List<Transform>();

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// The child is only appended to the new parent's list, and its position stays as it was.
        /// Unity also takes the child from its old parent and keeps its world position by adjusting
        /// the local one.
        /// </summary>
        public void SetParent(Transform parent) => parent.children.Add(this);
        public void Translate(Vector3 translation) => position = new Vector3(position.x + translation.x, position.y + translation.y);
    }

    public class Collider2D : Component
    {
    }

    public static class Physics2D
    {
        /// <summary>
        /// Only each collider's object position is measured against the radius; Unity tests the
        /// collider's shape.
        /// </summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) =>
            Object.FindObjectsOfType<Collider2D>().Where(c => Vector2.Distance(c.transform.position, point) <= radius).ToArray();
    }

    // The game is flat, so the stand-in's vectors keep x and y only.
    public struct Vector3
    {
        public float x, y;

        public Vector3(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public Vector3 normalized
        {
            get
            {
                float length = MathF.Sqrt(x * x + y * y);
                return length < 1e-5f ? new Vector3() : new Vector3(x / length, y / length);
            }
        }

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y);
    }

    public struct Vector2
    {
        public float x, y;

        public static Vector2 operator *(Vector2 v, float d) => new Vector2 { x = v.x * d, y = v.y * d };
        public static implicit operator Vector2(Vector3 v) => new Vector2 { x = v.x, y = v.y };
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public static Color red => new Color();
    }

    // Editor drawing: not rebuilt.
    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static class Time
    {
        public static float time, deltaTime;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Application
    {
        public static void Quit() => Engine.QuitCalled = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            foreach (var gameObject in Engine.objects.ToArray())
            {
                Object.Destroy(gameObject);
            }
            Engine.BuildScene?.Invoke(sceneName);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}
