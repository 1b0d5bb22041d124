// Engine stand-in: UnityEngine.Object, the base of every scene object, with Unity's "destroyed equals null".
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
                return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other) || (other == null && destroyed);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name;
        }

        /// <summary>
        /// Only prefabs (Resources.Load of a registered builder) can be copied: the builder makes a new
        /// object, which wakes before it is returned.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return Host.Build(Builder(original), null) as T;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Host.Build(Builder(original), root =>
            {
                root.transform.position = position;
                root.transform.rotation = rotation;
            }) as T;
        }

        static System.Func<GameObject> Builder(Object original)
        {
            GameObject prefab = original as GameObject;
            if (prefab == null || prefab.prefabBuilder == null)
                throw new System.NotSupportedException("Only registered prefabs can be instantiated: " + original);
            return prefab.prefabBuilder;
        }

        public static void Destroy(Object obj)
        {
            if (obj == null)
                return;
            if (obj is GameObject)
                Host.DestroyObject((GameObject)obj);
            else if (obj is Component)
                Host.DestroyComponent((Component)obj);
            else
                obj.destroyed = true;
        }

        // The game only destroys at once (a delay of 0).
        public static void Destroy(Object obj, float delay)
        {
            if (delay > 0f)
                throw new System.NotSupportedException("Only Destroy(obj, 0) is stood in for");
            Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
            if (go != null)
                go.kept = true;
        }

        /// <summary>Every component of type T on the objects active in the hierarchy, in creation order.</summary>
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Live<T>().FindAll(c => c.gameObject.activeInHierarchy).ToArray();
        }

        /// <summary>Every component of type T on every live object, in creation order.</summary>
        internal static List<T> Live<T>() where T : Component
        {
            List<T> result = new List<T>();
            foreach (GameObject go in Host.objects.ToArray())
                foreach (Component c in go.components)
                    if (c is T && !c.destroyed)
                        result.Add((T)c);
            return result;
        }
    }
}
