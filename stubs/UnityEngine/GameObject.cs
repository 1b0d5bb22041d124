// Engine stand-in: UnityEngine.GameObject, a named node holding components, with its active state.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal System.Func<GameObject> prefabBuilder;
        internal bool kept;
        bool active = true;
        Transform objectTransform;

        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            objectTransform = new Transform();
            objectTransform.owner = this;
            components.Add(objectTransform);
            Host.objects.Add(this);
        }

        internal GameObject(string name, System.Func<GameObject> builder)
        {
            this.name = name;
            prefabBuilder = builder;
        }

        public Transform transform
        {
            get { return objectTransform; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (objectTransform.parent == null || objectTransform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            if (activeInHierarchy)
                Host.WakeTree(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.owner = this;
            components.Add(component);
            Host.Added(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T && !c.destroyed)
                    return (T)(object)c;
            return default(T);
        }

        /// <summary>The first live object with this name that is active in the hierarchy.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Host.objects)
                if (go.name == name && go.activeInHierarchy)
                    return go;
            return null;
        }

        /// <summary>Calls the named method on every script of this object, with the argument if it takes one.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour && !c.destroyed)
                    Host.Call((MonoBehaviour)c, methodName, value);
        }
    }
}
