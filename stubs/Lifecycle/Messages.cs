// Stand-in for the Unity engine's message dispatch: headless, for running the game's scripts under .NET.
// Finds Awake, Update, OnTriggerEnter ... by name through reflection (private ones and those declared in base
// classes included, the most derived one winning), as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_Cache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
        static readonly object[] s_NoArgs = new object[0];

        internal static MethodInfo[] Find(Type type, string name)
        {
            if (!s_Cache.TryGetValue(type, out Dictionary<string, MethodInfo[]> byName))
                s_Cache[type] = byName = new Dictionary<string, MethodInfo[]>();
            if (byName.TryGetValue(name, out MethodInfo[] found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(Flags))
                    if (m.Name == name && !m.IsAbstract && !m.ContainsGenericParameters && !list.Exists(o => SameParameters(o, m)))
                        list.Add(m);
            return byName[name] = list.ToArray();
        }

        static bool SameParameters(MethodInfo a, MethodInfo b)
        {
            ParameterInfo[] pa = a.GetParameters(), pb = b.GetParameters();
            if (pa.Length != pb.Length) return false;
            for (int i = 0; i < pa.Length; i++)
                if (pa[i].ParameterType != pb[i].ParameterType) return false;
            return true;
        }

        internal static bool Has(MonoBehaviour mb, string name) { return Find(mb.GetType(), name).Length > 0; }

        /// <summary>Calls the message with these arguments (or the overload with no parameters). A returned
        /// IEnumerator runs as a coroutine. Exceptions are logged. False when there is no such method.</summary>
        internal static bool Invoke(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo[] candidates = Find(mb.GetType(), name);
            if (candidates.Length == 0) return false;
            MethodInfo pick = null;
            foreach (MethodInfo m in candidates)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == args.Length && Accepts(ps, args)) { pick = m; break; }
                if (ps.Length == 0 && pick == null) pick = m;
            }
            if (pick == null) return false;
            try
            {
                object result = pick.Invoke(mb, pick.GetParameters().Length == 0 ? s_NoArgs : args);
                if (result is IEnumerator routine) Coroutines.Start(mb, routine);
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogError(name + " of " + mb.GetType().Name + " on '" + mb.name + "' threw " + ex.InnerException);
            }
            return true;
        }

        static bool Accepts(ParameterInfo[] ps, object[] args)
        {
            for (int i = 0; i < ps.Length; i++)
            {
                Type t = ps[i].ParameterType;
                if (args[i] == null ? t.IsValueType : !t.IsInstanceOfType(args[i])) return false;
            }
            return true;
        }

        /// <summary>Calls the message on the enabled, started behaviours of active objects (Update, LateUpdate, OnGUI).</summary>
        internal static void Broadcast(string name)
        {
            foreach (Component c in World.Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed && mb.m_Started && mb.m_EnabledState && Has(mb, name))
                    Invoke(mb, name);
        }
    }
}
