// Stand-in for the Unity engine (not the engine itself): game objects, components, transforms and
// behaviours, with only the members that the game's scripts and the start call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // Clones the object with its children and components; the clone enters the scene at once.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            int first = Engine.objects.Count;
            // Only a GameObject can be cloned here. The clone keeps the original's name, whereas
            // Unity adds "(Clone)".
            GameObject clone = ((GameObject)original).Clone(null);
            clone.transform.position = position;
            for (int i = first; i < Engine.objects.Count; i++)
                Engine.Enter(Engine.objects[i]);
            return clone;
        }

        public static void Destroy(Component component)
        {
            // The component is removed at once with no OnDisable or OnDestroy, whereas Unity
            // destroys it at the end of the frame and sends both.
            component.gameObject.components.Remove(component);
        }

        // The components of type T on the active objects of the scene.
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.objects)
                if (go.activeInHierarchy)
                    found.AddRange(go.GetComponents<T>());
            return found.ToArray();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public Transform transform;
        bool active = true;

        // A new object is in the scene, unless the start makes it a prefab (Engine.Prefab).
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here, whereas Unity also sends OnEnable or OnDisable.
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable is sent here, unlike Unity's AddComponent; Engine.Load or
            // Instantiate sends them later.
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component component in components)
                if (component is T)
                    return component as T;
            return null;
        }

        public T[] GetComponents<T>() where T : class
        {
            List<T> found = new List<T>();
            foreach (Component component in components)
                if (component is T)
                    found.Add(component as T);
            return found.ToArray();
        }

        // Calls the method, private ones too, on every component of this object that has it.
        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToArray())
                Engine.Send(component, methodName, null);
        }

        // Public fields are copied as serialized ones; other fields start fresh.
        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name);
            copy.active = active;
            copy.transform.parent = parent;
            copy.transform.position = transform.position;
            copy.transform.eulerAngles = transform.eulerAngles;
            foreach (Component component in components)
            {
                if (component is Transform)
                    continue;
                Component clone = (Component)Activator.CreateInstance(component.GetType());
                clone.gameObject = copy;
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    field.SetValue(clone, field.GetValue(component));
                copy.components.Add(clone);
            }
            foreach (Transform child in transform.children)
                child.gameObject.Clone(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Vector3 localPosition;
        public Vector3 eulerAngles;

        // World position, through the parent chain.
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
                position = world;
            }
        }

        public Transform root { get { return parent == null ? this : parent.root; } }

        // Itself and all below.
        public T[] GetComponentsInChildren<T>() where T : class
        {
            // Inactive children are included, whereas Unity's default leaves them out.
            List<T> found = new List<T>(gameObject.GetComponents<T>());
            foreach (Transform child in children)
                found.AddRange(child.GetComponentsInChildren<T>());
            return found.ToArray();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public void StartCoroutine(string methodName, object value = null)
        {
            Engine.StartCoroutine(this, methodName, value);
        }

        public void StopCoroutine(string methodName)
        {
            Engine.pending.RemoveAll(p => p.owner == this && p.name == methodName && p.body != null);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.pending.Add(new Engine.Pending { owner = this, name = methodName, wake = Engine.now + time });
        }
    }
}
