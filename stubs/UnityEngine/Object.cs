// Stand-in for the Unity engine (not the engine itself): objects, components and behaviours, with
// only the members that the game's scripts and the host call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

    public class Object {
        private string m_name;
        internal bool destroyed;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        // As in Unity, a destroyed object tests false.
        public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

        public static Object Instantiate(Object original) {
            Transform t = ((GameObject)original).transform;
            return Instantiate(original, t.position, t.rotation);
        }

        // Copies the prefab and its components' field values, then wakes the copy.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            GameObject prefab = (GameObject)original;
            GameObject copy = new GameObject(prefab.name + "(Clone)");
            copy.tag = prefab.tag;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component c in prefab.components)
                if (!(c is Transform)) copy.components.Add(c.CloneFor(copy));
            Engine.Wake();
            return copy;
        }

        // Carried out at the end of the frame, or after t seconds.
        public static void Destroy(Object obj, float t = 0.0f) {
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            if (t > 0.0f) Engine.After(t, () => Destroy(go));
            else Engine.toDestroy.Add(go);
        }

        public static void DontDestroyOnLoad(Object target) {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.kept = true;
        }
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        private bool m_active = true;

        // A new object belongs to the open scene.
        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
        public bool activeSelf { get { return m_active; } }
        public bool activeInHierarchy {
            get { return m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) {
            m_active = value;
            Engine.Wake();
        }

        public T AddComponent<T>() where T : Component, new() {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component {
            return components.OfType<T>().FirstOrDefault();
        }

        // This object's and its children's components, disabled ones included.
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component {
            List<T> found = new List<T>();
            if (includeInactive || activeInHierarchy) {
                found.AddRange(components.OfType<T>());
                foreach (Transform child in transform.children)
                    found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            }
            return found.ToArray();
        }

        // Active objects only; the first created wins when names repeat.
        public static GameObject Find(string name) {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) {
            return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public bool enabled = true;

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public Collider2D collider2D { get { return gameObject.collider2D; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        internal virtual Component CloneFor(GameObject copy) {
            Component c = (Component)MemberwiseClone();
            c.gameObject = copy;
            return c;
        }
    }

    public class Behaviour : Component {
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken;
        internal bool started;

        // Calls the named method of this script after delay seconds.
        public void Invoke(string methodName, float delay) {
            Engine.After(delay, () => { if (this) Engine.Send(this, methodName); });
        }

        internal override Component CloneFor(GameObject copy) {
            MonoBehaviour b = (MonoBehaviour)base.CloneFor(copy);
            b.awoken = b.started = false;
            return b;
        }
    }

    public class Transform : Component {
        private Transform m_parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent {
            get { return m_parent; }
            set {
                if (m_parent != null) m_parent.children.Remove(this);
                m_parent = value;
                if (value != null) value.children.Add(this);
            }
        }

        public Transform root { get { return m_parent == null ? this : m_parent.root; } }

        public Vector3 position {
            get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
            set { localPosition = m_parent == null ? value : value - m_parent.position; }
        }
    }
}
