// Stand-in for the Unity engine's Object.Instantiate: headless, for running the game's scripts under .NET.
// Clones a GameObject hierarchy: new component instances (so field initializers run), then the fields Unity
// serializes are copied, with references into the cloned hierarchy remapped to the clone's objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Clones every object of the hierarchy while World wake-ups are held back, rebuilds the parent
    /// links, copies component state through a map from originals to clones, then wakes the whole
    /// clone at once. An Object outside any GameObject goes to CloneAsset instead.
    /// </summary>
    internal static class Cloner
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject ?? (original as Component)?.gameObject;
            if (go == null)
            {
                Object copy = original.CloneAsset();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone;
            World.WakeSuspend++;
            try { clone = CloneHierarchy(go, position, rotation, map); }
            finally { World.WakeSuspend--; }
            World.WakeHierarchy(clone);
            return map[original];
        }

        static GameObject CloneHierarchy(GameObject root, Vector3? position, Quaternion? rotation, Dictionary<Object, Object> map)
        {
            List<GameObject> originals = World.Hierarchy(root);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            foreach (GameObject o in originals)
            {
                GameObject c = new GameObject(o.name);
                c.tag = o.tag;
                c.layer = o.layer;
                c.m_ActiveSelf = o.m_ActiveSelf;
                map[o] = c;
                foreach (Component oc in o.m_Components)
                {
                    if (oc.m_Destroyed) continue;
                    Component nc;
                    if (oc is Transform)
                        nc = oc.GetType() == typeof(Transform) ? c.transform : c.ReplaceTransform((Transform)Activator.CreateInstance(oc.GetType(), true));
                    else
                    {
                        nc = (Component)Activator.CreateInstance(oc.GetType(), true);
                        c.AttachComponent(nc);
                        World.OnComponentAdded(nc);
                    }
                    map[oc] = nc;
                    pairs.Add(new KeyValuePair<Component, Component>(oc, nc));
                }
            }
            for (int i = 1; i < originals.Count; i++)
            {
                Transform t = ((GameObject)map[originals[i]]).transform;
                Transform p = ((GameObject)map[originals[i].transform.m_Parent.m_GameObject]).transform;
                t.m_Parent = p;
                p.m_Children.Add(t);
            }
            foreach (KeyValuePair<Component, Component> kv in pairs) CopyState(kv.Key, kv.Value, map);

            GameObject clone = (GameObject)map[root];
            clone.name = root.name + "(Clone)";
            Transform rt = clone.transform;
            rt.m_LocalPosition = position ?? root.transform.position;
            rt.m_LocalRotation = rotation ?? root.transform.rotation;
            rt.m_LocalScale = root.transform.lossyScale;
            return clone;
        }

        /// <summary>MonoBehaviours: the fields Unity serializes. Built-in components: all their own state
        /// except [NonSerialized] runtime fields.</summary>
        static void CopyState(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).m_Enabled = b.m_Enabled;
            bool script = from is MonoBehaviour;
            Type stop = script ? typeof(MonoBehaviour) : typeof(Component);
            for (Type t = from.GetType(); t != null && t != stop && t != typeof(Behaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Flags))
                {
                    if (f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false) || (f.IsInitOnly && script)) continue;
                    if (script && !IsSerializedField(f)) continue;
                    object v = f.GetValue(from);
                    if (f.IsInitOnly && v is IList list) CopyInto(list, (IList)f.GetValue(to), map);
                    else f.SetValue(to, CopyValue(v, map));
                }
        }

        /// <summary>
        /// Only public fields count here, while Unity also serializes, and so copies, non-public
        /// fields marked [SerializeField].
        /// </summary>
        static bool IsSerializedField(FieldInfo f)
        {
            if (!f.IsPublic) return false;
            return IsSerializableType(f.FieldType);
        }

        static bool IsSerializableType(Type t)
        {
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && IsSerializableType(t.GetGenericArguments()[0]);
            if (t.IsInterface || t.IsAbstract || (t.Namespace != null && t.Namespace.StartsWith("System"))) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        /// <summary>References to objects of the cloned hierarchy become the clone's; arrays and lists are new
        /// copies; other values are kept (structs are copied by value, [Serializable] classes shared).</summary>
        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (v is Array a)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            Type t = v.GetType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(t);
                CopyInto((IList)v, n, map);
                return n;
            }
            // A [Serializable] class instance is returned as is, so clone and original share it,
            // whereas Unity's Instantiate gives the clone its own copy.
            return v;
        }

        static void CopyInto(IList from, IList to, Dictionary<Object, Object> map)
        {
            to.Clear();
            foreach (object e in from) to.Add(CopyValue(e, map));
        }
    }
}
