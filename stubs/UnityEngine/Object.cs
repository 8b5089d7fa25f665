/*
 * Stand-in for Unity's UnityEngine.Object, GameObject and components (not the engine itself): a
 * hierarchy of named objects whose behaviours get their messages (Awake, OnEnable, OnDisable,
 * Start, Update) by name through reflection, as Unity sends them.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal bool keepOnLoad;

        public virtual string name { get; set; }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        /// <summary>
        /// Destruction is immediate and sends no OnDisable or OnDestroy, unlike Unity, which
        /// destroys at the end of the frame and sends both.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is GameObject go)
            {
                go.transform.parent = null;
                foreach (GameObject each in go.SelfAndDescendants())
                {
                    each.destroyed = true;
                    foreach (Component c in each.components) c.destroyed = true;
                    Engine.objects.Remove(each);
                }
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        public static void DontDestroyOnLoad(Object o)
        {
            ((o as Component)?.gameObject ?? (GameObject)o).keepOnLoad = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here; in Unity only UI objects have one.
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal List<GameObject> SelfAndDescendants()
        {
            List<GameObject> all = new List<GameObject> { this };
            foreach (Transform child in transform.children) all.AddRange(child.gameObject.SelfAndDescendants());
            return all;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            List<GameObject> affected = SelfAndDescendants().FindAll(g => g.activeInHierarchy != value);
            activeSelf = value;
            foreach (GameObject g in affected)
            {
                if (g.activeInHierarchy != value) continue;
                foreach (Component c in g.components.ToArray())
                {
                    if (c is Behaviour b) b.ActiveChanged(value);
                }
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t) return t;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy && c is Behaviour b) b.ActiveChanged(true);
            return c;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.Find(g => g.tag == tag && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// Inactive children are searched here too, unlike Unity, whose default skips inactive
        /// objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        /// <summary>
        /// Inactive objects are included, unlike Unity, whose default leaves them out.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            foreach (GameObject g in gameObject.SelfAndDescendants())
            {
                foreach (Component c in g.components)
                {
                    if (c is T t) found.Add(t);
                }
            }
            return found.ToArray();
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        internal bool awoken;
        internal bool started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (gameObject != null && gameObject.activeInHierarchy) SendMessage(value ? "OnEnable" : "OnDisable");
            }
        }

        internal void ActiveChanged(bool active)
        {
            if (active && !awoken)
            {
                awoken = true;
                SendMessage("Awake");
            }
            if (isEnabled && !destroyed) SendMessage(active ? "OnEnable" : "OnDisable");
        }

        /// <summary>
        /// Only this behaviour is called, and a missing method is skipped silently, unlike Unity's
        /// SendMessage, which reaches every script on the object and logs an error when none has
        /// the method.
        /// </summary>
        internal void SendMessage(string message)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (method != null) Engine.Call(() => method.Invoke(this, null));
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Pending { owner = this, message = methodName, due = Time.time + time });
        }

        public bool IsInvoking(string methodName)
        {
            return Engine.invokes.Exists(i => i.owner == this && i.message == methodName);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(i => i.owner == this && i.message == methodName);
        }

        public void StartCoroutine(System.Collections.IEnumerator routine)
        {
            Engine.Step(new Engine.Pending { owner = this, routine = routine });
        }
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1.0f, 1.0f, 1.0f);

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 lossyScale
        {
            get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
        }

        /// <summary>
        /// Rotation is not modelled, unlike Unity, whose position also applies the parents'
        /// rotation.
        /// </summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition); }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Rect rect
        {
            get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); }
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// The camera centres the world's origin on the screen, one unit a pixel, so the local point
        /// is the screen point less the screen's centre and the rect's position, over its scale.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector2 offset = screenPoint - new Vector2(Screen.width / 2.0f, Screen.height / 2.0f) - (Vector2)rect.position;
            localPoint = new Vector2(offset.x / rect.lossyScale.x, offset.y / rect.lossyScale.y);
            return true;
        }
    }
}
