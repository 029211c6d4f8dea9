// Stand-in for the Unity engine's object model base (UnityEngine.Object): headless, for running the game's
// scripts under .NET. Destroyed objects compare equal to null, as Unity's "fake null" does.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags
    {
        None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8,
        DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61,
    }

    public class Object
    {
        static int s_NextId;
        int m_InstanceId = ++s_NextId;
        string m_Name = string.Empty;
        internal bool m_Destroyed;

        public HideFlags hideFlags { get; set; }

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return m_Name; }
        internal virtual void SetName(string value) { m_Name = value ?? string.Empty; }

        public int GetInstanceID() { return m_InstanceId; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        internal static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other)
        {
            if (other == null) return IsNull(this);
            return other is Object o && this == o;
        }

        public override int GetHashCode() { return m_InstanceId; }

        // ---- creation and destruction ----

        /// <summary>Clones a GameObject hierarchy (a Component clones its GameObject and returns the matching
        /// component of the clone) or an asset such as a Material. The clone's name gets "(Clone)".</summary>
        public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null, null); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Instantiate(original, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Instantiate(original, null, null); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Instantiate(original, position, rotation);
        }

        /// <summary>Destroys at the end of the frame (or after t seconds of game time).</summary>
        public static void Destroy(Object obj, float t = 0f) { World.ScheduleDestroy(obj, t); }

        public static void DestroyImmediate(Object obj) { World.DestroyNow(obj, true); }
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { World.DestroyNow(obj, true); }

        /// <summary>Keeps the object's root (and all under it) across scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (!IsNull(go)) go.transform.root.gameObject.m_DontDestroyOnLoad = true;
        }

        /// <summary>First live object of the type on an active GameObject of the loaded scenes.</summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in World.FindLive(type)) return o;
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object[] FindObjectsOfType(Type type) { return new List<Object>(World.FindLive(type)).ToArray(); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in World.FindLive(typeof(T))) list.Add((T)o);
            return list.ToArray();
        }

        /// <summary>Copy of an asset-like object (not a GameObject or Component); see Material.</summary>
        internal virtual Object CloneAsset()
        {
            Object copy = (Object)MemberwiseClone();
            copy.m_InstanceId = ++s_NextId;
            return copy;
        }
    }
}
