// Stand-in for the Unity engine's coroutines (Coroutine, YieldInstruction, WaitForSeconds, WaitForEndOfFrame):
// headless, for running the game's scripts under .NET. Resumed by EngineLoop.Frame at Unity's points of the frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Starting a coroutine runs it at once to its first yield, and what it yields sets its wait
    /// kind. The frame loop then resumes it from RunFrameWaits after Update or from RunEndOfFrame
    /// after OnGUI. A coroutine waiting on a child is resumed from Finish when the child ends. Halt
    /// and Reset only mark a coroutine stopped and drop it from the live list.
    /// </summary>
    public class YieldInstruction { }

    /// <summary>Waits this many seconds of scaled game time.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    /// <summary>Resumes at the end of the current frame, after OnGUI.</summary>
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { None, Frame, Seconds, EndOfFrame, Child }

        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal bool m_Done, m_Stopped;
        internal Wait m_Wait;
        internal int m_ResumeFrame;
        internal float m_ResumeTime;
        internal readonly List<Coroutine> m_Waiters = new List<Coroutine>();

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
        }
    }

    internal static class Coroutines
    {
        static readonly List<Coroutine> s_Live = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            GameObject go = owner.m_GameObject;
            if (owner.m_Destroyed || go.m_IsAsset || go.m_BeingDestroyed || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + go.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(owner, routine);
            s_Live.Add(c);
            Step(c);
            return c;
        }

        /// <summary>Runs the routine to its next yield and records what it waits for.</summary>
        static void Step(Coroutine c)
        {
            while (!c.m_Done && !c.m_Stopped)
            {
                bool more;
                c.m_Wait = Coroutine.Wait.None;
                try { more = c.m_Routine.MoveNext(); }
                catch (Exception ex)
                {
                    Debug.LogError("Coroutine of " + c.m_Owner.GetType().Name + " on '" + c.m_Owner.name + "' threw " + ex);
                    more = false;
                }
                if (c.m_Stopped) return;
                if (!more)
                {
                    Finish(c);
                    return;
                }
                object y = c.m_Routine.Current;
                Coroutine child = y as Coroutine;
                if (y is IEnumerator nested) child = Start(c.m_Owner, nested);
                if (child != null)
                {
                    if (child.m_Done) continue;
                    c.m_Wait = Coroutine.Wait.Child;
                    child.m_Waiters.Add(c);
                }
                else if (y is WaitForSeconds w)
                {
                    c.m_Wait = Coroutine.Wait.Seconds;
                    c.m_ResumeTime = Time.time + w.m_Seconds;
                    c.m_ResumeFrame = Time.frameCount + 1;
                }
                else if (y is WaitForEndOfFrame) c.m_Wait = Coroutine.Wait.EndOfFrame;
                else
                {
                    c.m_Wait = Coroutine.Wait.Frame;
                    c.m_ResumeFrame = Time.frameCount + 1;
                }
                return;
            }
        }

        static void Finish(Coroutine c)
        {
            c.m_Done = true;
            s_Live.Remove(c);
            foreach (Coroutine w in c.m_Waiters.ToArray())
                if (!w.m_Stopped && w.m_Wait == Coroutine.Wait.Child) Step(w);
            c.m_Waiters.Clear();
        }

        static void Halt(Coroutine c)
        {
            c.m_Stopped = true;
            s_Live.Remove(c);
        }

        /// <summary>After Update: coroutines waiting for a frame or for their seconds to pass.</summary>
        internal static void RunFrameWaits()
        {
            foreach (Coroutine c in s_Live.ToArray())
            {
                if (c.m_Stopped || c.m_Done || Time.frameCount < c.m_ResumeFrame) continue;
                if (c.m_Wait == Coroutine.Wait.Frame || (c.m_Wait == Coroutine.Wait.Seconds && Time.time >= c.m_ResumeTime)) Step(c);
            }
        }

        /// <summary>After OnGUI: coroutines that yielded WaitForEndOfFrame.</summary>
        internal static void RunEndOfFrame()
        {
            foreach (Coroutine c in s_Live.ToArray())
                if (!c.m_Stopped && !c.m_Done && c.m_Wait == Coroutine.Wait.EndOfFrame) Step(c);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in s_Live.ToArray())
                if (ReferenceEquals(c.m_Owner, owner)) Halt(c);
        }

        internal static void Reset()
        {
            foreach (Coroutine c in s_Live) c.m_Stopped = true;
            s_Live.Clear();
        }
    }
}
