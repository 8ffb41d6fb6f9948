// Stand-in for the Unity engine's Object: a name, equality with null once destroyed, Destroy,
// Instantiate (a deep copy of a GameObject tree) and DontDestroyOnLoad.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public override bool Equals(object o) { return ReferenceEquals(this, o); }

        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Destruction takes effect at once here, so the object compares equal to null straight
        /// after the call, while Unity holds it back until the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!obj) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            go.transform.parent = null;
            Engine.roots.Remove(go);
            go.DestroyTree();
        }

        public static void Destroy(Object obj, float t)
        {
            Engine.destroys.Add(new KeyValuePair<double, Object>(Engine.now + t, obj));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            Transform root = go.transform;
            while (root.parent != null) root = root.parent;
            Engine.kept.Add(root.gameObject);
        }

        public static GameObject Instantiate(GameObject original)
        {
            return Instantiate(original, original.transform.position, original.transform.rotation);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, null, copies);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // References inside the copied tree point at the copies, the rest stay as they were.
            foreach (Object o in copies.Values)
            {
                if (!(o is Component) || o is Transform) continue;
                for (System.Type t = o.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Object value = f.GetValue(o) as Object;
                        if ((object)value != null && copies.ContainsKey(value)) f.SetValue(o, copies[value]);
                    }
                }
            }
            Engine.AwakeTree(copy);
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name);
            copy.activeSelf = original.activeSelf;
            copy.tag = original.tag;
            copy.layer = original.layer;
            if (parent != null) copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component c in original.components)
            {
                if (c is Transform) continue;
                // MemberwiseClone copies every field, private and non-serialized ones too, and
                // leaves lists and arrays shared with the original, while Unity's Instantiate
                // copies only serialized fields and gives the clone its own lists and arrays.
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                clone.awoken = false;
                clone.started = false;
                copy.components.Add(clone);
                copies[c] = clone;
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }
    }
}
