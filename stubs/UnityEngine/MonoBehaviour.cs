// Stands in for Unity's engine: MonoBehaviour, coroutines and Invoke on the frame loop's game clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public partial class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (go == null || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutine.Start(this, routine);
        }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = EngineLoop.FindMethod(GetType(), methodName, value != null);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            IEnumerator e = EngineLoop.Call(this, m, value) as IEnumerator;
            if (e == null || go == null || !go.activeInHierarchy) return null;
            return Coroutine.Start(this, e);
        }

        public void Invoke(string methodName, float time) { Invoker.Add(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Invoker.Add(this, methodName, time, repeatRate); }
        public void CancelInvoke(string methodName) { Invoker.Cancel(this, methodName); }
    }

    public partial class YieldInstruction { }
    public sealed partial class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed partial class WaitForEndOfFrame : YieldInstruction { }
    public partial class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// An AsyncOperation counts as done from creation in this stub unless set otherwise, so a
        /// coroutine that yields one resumes on the next frame, unlike Unity, where it waits until
        /// the operation finishes.
        /// </summary>
        public bool isDone { get; internal set; } = true;
    }

    public sealed partial class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingOn;
        internal float wakeTime;
        internal int yieldFrame;
        internal bool done, endOfFrame;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator e)
        {
            Coroutine c = new Coroutine { owner = owner };
            c.stack.Push(e);
            running.Add(c);
            c.Advance();
            return c;
        }

        internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in running.ToArray())
                if (c.owner == (object)owner && which(c)) c.Finish();
        }

        internal void Finish() { done = true; running.Remove(this); }

        internal bool Ready(bool atEndOfFrame)
        {
            if (done) return false;
            if (atEndOfFrame != endOfFrame || (!endOfFrame && Time.frameCount <= yieldFrame)) return false;
            if (waitingOn is WaitForSeconds) return Time.time >= wakeTime;
            if (waitingOn is WWW) return ((WWW)waitingOn).isDone;
            if (waitingOn is Coroutine) return ((Coroutine)waitingOn).done;
            if (waitingOn is AsyncOperation) return ((AsyncOperation)waitingOn).isDone;
            return true;
        }

        internal void Advance()
        {
            waitingOn = null; endOfFrame = false;
            while (stack.Count > 0)
            {
                if (owner.destroyed || owner.go == null || !owner.go.activeInHierarchy) { Finish(); return; }
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); Finish(); return; }
                if (done) return;
                if (!more) { stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
                if (y is Coroutine && ((Coroutine)y).done) continue;
                waitingOn = y;
                yieldFrame = Time.frameCount;
                if (y is WaitForSeconds) wakeTime = Time.time + ((WaitForSeconds)y).seconds;
                endOfFrame = y is WaitForEndOfFrame;
                return;
            }
            Finish();
        }

        internal static void RunReady(bool atEndOfFrame)
        {
            foreach (Coroutine c in running.ToArray())
                if (c.Ready(atEndOfFrame)) c.Advance();
        }
    }

    internal static class Invoker
    {
        class Entry { public MonoBehaviour owner; public string method; public float time, rate; }
        static readonly List<Entry> entries = new List<Entry>();

        internal static void Reset() { entries.Clear(); }
        internal static void Add(MonoBehaviour owner, string method, float time, float rate)
        {
            entries.Add(new Entry { owner = owner, method = method, time = Time.time + time, rate = rate });
        }
        internal static void Cancel(MonoBehaviour owner, string method)
        {
            entries.RemoveAll(e => e.owner == (object)owner && (method == null || e.method == method));
        }
        internal static void Run()
        {
            foreach (Entry e in entries.ToArray())
            {
                if (!entries.Contains(e) || Time.time < e.time) continue;
                if (e.owner.destroyed) { entries.Remove(e); continue; }
                if (e.rate > 0f) e.time += e.rate; else entries.Remove(e);
                MethodInfo m = EngineLoop.FindMethod(e.owner.GetType(), e.method, false);
                if (m == null) { Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called."); continue; }
                EngineLoop.Call(e.owner, m, null);
            }
        }
    }
}
