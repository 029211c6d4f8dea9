// Stand-in for the Unity engine's scene bookkeeping: headless, for running the game's scripts under .NET.
// Holds the live scene objects and the prefab assets, and sends Awake/OnEnable/OnDisable/OnDestroy as
// objects are created, (de)activated and destroyed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class World
    {
        /// <summary>Live scene objects and their components, in creation order (destroyed ones are compacted away).</summary>
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Component> Components = new List<Component>();
        /// <summary>Prefab assets built by Resources.Load: no lifecycle, not found by Find.</summary>
        internal static readonly List<GameObject> Assets = new List<GameObject>();

        /// <summary>While above zero, new objects are prefab assets.</summary>
        internal static int AssetDepth;
        /// <summary>While above zero (a scene build, a clone in progress), Awake/OnEnable wait.</summary>
        internal static int WakeSuspend;

        static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();

        internal static void RegisterGameObject(GameObject go)
        {
            if (AssetDepth > 0)
            {
                go.m_IsAsset = true;
                Assets.Add(go);
            }
            else Objects.Add(go);
        }

        internal static void OnComponentAdded(Component c)
        {
            if (c.m_GameObject.m_IsAsset) return;
            Components.Add(c);
            if (c is MonoBehaviour mb) Wake(mb);
        }

        /// <summary>Pre-order list of the object and everything under it.</summary>
        internal static List<GameObject> Hierarchy(GameObject root)
        {
            List<GameObject> list = new List<GameObject>();
            Collect(root.transform, list);
            return list;
        }

        static void Collect(Transform t, List<GameObject> list)
        {
            list.Add(t.m_GameObject);
            foreach (Transform c in t.m_Children) Collect(c, list);
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (GameObject go in Objects.ToArray())
                if (!go.m_Destroyed && go.activeInHierarchy) yield return go;
        }

        // ---- lifecycle ----

        /// <summary>Awake (once) then OnEnable, when the behaviour's object is active in a loaded scene.</summary>
        internal static void Wake(MonoBehaviour mb)
        {
            if (WakeSuspend > 0 || mb.m_Destroyed) return;
            GameObject go = mb.m_GameObject;
            if (go.m_IsAsset || go.m_BeingDestroyed || !go.activeInHierarchy) return;
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Messages.Invoke(mb, "Awake");
                if (mb.m_Destroyed || !go.activeInHierarchy) return;
            }
            if (mb.m_Enabled && !mb.m_EnabledState)
            {
                mb.m_EnabledState = true;
                Messages.Invoke(mb, "OnEnable");
            }
        }

        static void WakeObject(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb) Wake(mb);
        }

        internal static void WakeHierarchy(GameObject root)
        {
            if (WakeSuspend > 0 || root.m_IsAsset) return;
            foreach (GameObject go in Hierarchy(root)) WakeObject(go);
        }

        /// <summary>After a scene build: every live active object, in creation order.</summary>
        internal static void WakeAll()
        {
            if (WakeSuspend > 0) return;
            foreach (GameObject go in Objects.ToArray())
                if (!go.m_Destroyed) WakeObject(go);
        }

        /// <summary>Stops the object's coroutines and sends OnDisable to its enabled behaviours.</summary>
        static void Sleep(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour mb)) continue;
                Coroutines.StopAll(mb);
                if (mb.m_EnabledState)
                {
                    mb.m_EnabledState = false;
                    Messages.Invoke(mb, "OnDisable");
                }
            }
        }

        internal static void OnActiveChanged(GameObject root, bool nowActive)
        {
            if (root.m_IsAsset) return;
            if (nowActive) WakeHierarchy(root);
            else foreach (GameObject go in Hierarchy(root)) Sleep(go);
        }

        internal static void OnBehaviourToggled(MonoBehaviour mb)
        {
            if (mb.m_Enabled)
            {
                if (mb.m_Awoken) Wake(mb);
            }
            else if (mb.m_EnabledState)
            {
                mb.m_EnabledState = false;
                Messages.Invoke(mb, "OnDisable");
            }
        }

        // ---- destruction ----

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (Object.IsNull(obj)) return;
            s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, t > 0f ? Time.time + t : float.NegativeInfinity));
        }

        /// <summary>End of frame: the Destroy calls that are due.</summary>
        internal static void ProcessPendingDestroys()
        {
            if (s_PendingDestroy.Count == 0) return;
            List<Object> due = new List<Object>();
            for (int i = 0; i < s_PendingDestroy.Count; i++)
            {
                if (s_PendingDestroy[i].Value > Time.time) continue;
                due.Add(s_PendingDestroy[i].Key);
                s_PendingDestroy.RemoveAt(i--);
            }
            foreach (Object o in due) DestroyNow(o, true);
        }

        internal static void DestroyNow(Object obj, bool messages)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject go) DestroyGameObject(go, messages);
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (obj is Component c) DestroyComponent(c, messages);
            else obj.m_Destroyed = true;
        }

        static void DestroyGameObject(GameObject root, bool messages)
        {
            if (root.m_BeingDestroyed) return;
            List<GameObject> all = Hierarchy(root);
            foreach (GameObject go in all) go.m_BeingDestroyed = true;
            if (messages && !root.m_IsAsset)
            {
                foreach (GameObject go in all) Sleep(go);
                foreach (GameObject go in all)
                    foreach (Component c in go.m_Components.ToArray())
                        if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed) Messages.Invoke(mb, "OnDestroy");
            }
            Transform p = root.transform.m_Parent;
            if (p != null)
            {
                p.m_Children.Remove(root.transform);
                root.transform.m_Parent = null;
            }
            foreach (GameObject go in all)
            {
                go.m_BeingDestroyed = true;
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components)
                {
                    c.m_Destroyed = true;
                    if (c is MonoBehaviour mb)
                    {
                        Coroutines.StopAll(mb);
                        mb.m_EnabledState = false;
                    }
                }
            }
        }

        static void DestroyComponent(Component c, bool messages)
        {
            if (c is MonoBehaviour mb)
            {
                Coroutines.StopAll(mb);
                if (messages && mb.m_EnabledState)
                {
                    mb.m_EnabledState = false;
                    Messages.Invoke(mb, "OnDisable");
                }
                if (messages && mb.m_Awoken && !mb.m_Destroyed) Messages.Invoke(mb, "OnDestroy");
                mb.m_EnabledState = false;
            }
            c.m_GameObject.m_Components.Remove(c);
            c.m_Destroyed = true;
        }

        /// <summary>Scene load: every object not under a DontDestroyOnLoad root goes, with OnDisable/OnDestroy.</summary>
        internal static void DestroyScene()
        {
            foreach (GameObject go in Objects.ToArray())
                if (!go.m_Destroyed && go.transform.m_Parent == null && !go.m_DontDestroyOnLoad) DestroyGameObject(go, true);
            s_PendingDestroy.RemoveAll(kv => Object.IsNull(kv.Key));
        }

        internal static void Compact()
        {
            Objects.RemoveAll(go => go.m_Destroyed);
            Components.RemoveAll(c => c.m_Destroyed);
            Assets.RemoveAll(go => go.m_Destroyed);
        }

        /// <summary>Drops everything without messages (EngineLoop.Reset).</summary>
        internal static void Reset()
        {
            foreach (GameObject go in Objects) MarkDestroyed(go);
            foreach (GameObject go in Assets) MarkDestroyed(go);
            Objects.Clear();
            Components.Clear();
            Assets.Clear();
            s_PendingDestroy.Clear();
            AssetDepth = 0;
            WakeSuspend = 0;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = go.m_BeingDestroyed = true;
            foreach (Component c in go.m_Components) c.m_Destroyed = true;
        }

        // ---- finding ----

        internal static IEnumerable<Object> FindLive(Type type)
        {
            bool wantObjects = type.IsAssignableFrom(typeof(GameObject));
            foreach (GameObject go in LiveObjects())
            {
                if (wantObjects) yield return go;
                foreach (Component c in go.m_Components.ToArray())
                    if (!c.m_Destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        internal static GameObject FindByPath(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            bool absolute = path[0] == '/';
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject go in LiveObjects())
            {
                Transform t = go.transform;
                bool ok = true;
                for (int i = parts.Length - 1; i >= 0 && ok; i--)
                {
                    if (t == null || t.name != parts[i]) ok = false;
                    else t = t.m_Parent;
                }
                if (ok && (!absolute || t == null)) return go;
            }
            return null;
        }
    }
}
