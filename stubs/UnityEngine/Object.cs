// A plain stand-in for Unity's engine, written for this project's scripts: objects, components and transforms.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b) => a?.destroyed != false ? b?.destroyed != false : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Only a GameObject can be cloned here. Its components are copied field by field and its
        /// children are left out, unlike Unity, which also accepts a component and clones the whole
        /// hierarchy.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var source = original as GameObject;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, activeSelf = source.activeSelf };
            copy.components.Clear();
            foreach (var component in source.components)
                copy.components.Add(component.CopyTo(copy));
            return copy as T;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var copy = Instantiate(original) as GameObject;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj, float t = 0)
        {
            Engine.destroys.Add((Time.time + t, obj));
        }

        internal virtual void Remove()
        {
            destroyed = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new();

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal IEnumerable<GameObject> children => Engine.objects.Where(o => ReferenceEquals(o.transform.parent, transform));

        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(o => o.CompareTag(tag)).ToArray();

        internal override void Remove()
        {
            foreach (var child in children.ToList())
                child.Remove();
            foreach (var component in components)
                component.destroyed = true;
            destroyed = true;
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        public T GetComponentInChildren<T>() where T : Component
        {
            var found = GetComponent<T>();
            foreach (var child in gameObject.children)
                found ??= child.transform.GetComponentInChildren<T>();
            return found;
        }

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }

        internal override void Remove()
        {
            destroyed = true;
            gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.timers.Add((Time.time + time, this, Later(methodName)));
        public void StartCoroutine(string methodName) => Engine.Step(this, (IEnumerator)GetType().GetMethod(methodName, Engine.Any).Invoke(this, null));

        IEnumerator Later(string methodName)
        {
            Engine.Call(this, methodName);
            yield break;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Transform : Component
    {
        /// <summary>
        /// A position is stored as is and is not relative to the parent, so moving a parent leaves
        /// its children in place, unlike Unity.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);
        public Transform parent { get; private set; }

        public void SetParent(Transform parent) => this.parent = parent;
        public void Translate(Vector3 translation) => position += translation;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        public void Rotate(float x, float y, float z) => rotation *= Quaternion.Euler(x, y, z);
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> prefabs = new();

        public static Object Load(string path) => prefabs.GetValueOrDefault(path);

        public static void Add(string path, GameObject prefab)
        {
            Engine.objects.Remove(prefab);
            prefabs[path] = prefab;
        }
    }

    public static class Application
    {
        public static event System.Action quitting;
        public static void Quit() => quitting?.Invoke();
    }
}
