// Stand-in for UnityEngine's coroutines (Coroutine, WaitForEndOfFrame; Unity is not rebuilt; see README).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    /// <summary>A running routine (what StartCoroutine returns); yield it to wait until it ends.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal IEnumerator m_routine;
        internal bool m_done;
        internal object m_wait;  // what it last yielded
        internal int m_frame;    // the frame it yielded in

        internal Coroutine() { }
    }

    /// <summary>Resumes at the end of the frame, after LateUpdate.</summary>
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    internal static partial class Engine
    {
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: routine is null");
                return null;
            }
            if (!Object.IsAlive(owner) || owner.m_gameObject.m_isAsset || !owner.m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { m_owner = owner, m_routine = routine };
            co.m_stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine, Coroutine which)
        {
            foreach (Coroutine co in coroutines)
            {
                if (co.m_owner != (object)owner)
                    continue;
                if ((routine == null && which == null) || co.m_routine == routine || co == (object)which)
                    co.m_done = true;
            }
        }

        /// <summary>Runs the routine to its next yield; a yielded IEnumerator runs nested at once.</summary>
        private static void Step(Coroutine co)
        {
            while (!co.m_done)
            {
                IEnumerator top = co.m_stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    UnityHost.Report(e);
                    co.m_done = true;
                    return;
                }
                if (co.m_done)
                    return;
                if (!moved)
                {
                    co.m_stack.Pop();
                    if (co.m_stack.Count == 0)
                        co.m_done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.m_stack.Push(nested);
                    continue;
                }
                co.m_wait = y;
                co.m_frame = Time.frameCount;
                return;
            }
        }

        private static bool Ready(Coroutine co)
        {
            if (co.m_frame >= Time.frameCount)
                return false;
            switch (co.m_wait)
            {
                case WaitForEndOfFrame _:
                    return false;
                case Coroutine other:
                    return other.m_done;
                default:
                    // Any other yielded value that is neither an IEnumerator nor a Coroutine
                    // resumes on the first later frame, after Update. Unity gives yield
                    // instructions such as WaitForSeconds or WaitForFixedUpdate their own timing.
                    return true;
            }
        }

        private static bool OwnerRuns(Coroutine co)
        {
            return Object.IsAlive(co.m_owner) && co.m_owner.m_gameObject.activeInHierarchy;
        }

        /// <summary>After Update: resumes routines waiting on null or another coroutine.</summary>
        internal static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.m_done)
                    continue;
                if (!OwnerRuns(co))
                    co.m_done = true;
                else if (Ready(co))
                    Step(co);
            }
            coroutines.RemoveAll(c => c.m_done);
        }

        /// <summary>After LateUpdate: resumes routines waiting on WaitForEndOfFrame.</summary>
        internal static void RunEndOfFrame()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.m_done || !(co.m_wait is WaitForEndOfFrame))
                    continue;
                if (!OwnerRuns(co))
                    co.m_done = true;
                else
                    Step(co);
            }
            coroutines.RemoveAll(c => c.m_done);
        }
    }
}
