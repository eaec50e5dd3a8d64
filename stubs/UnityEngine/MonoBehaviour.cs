// Stand-in for UnityEngine.MonoBehaviour, coroutines (Coroutine, YieldInstruction, WaitFor*) and Invoke; run by EngineHost's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enabledState;

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (owner == null || !owner.live)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!", this);
                return null;
            }
            return Coroutine.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.Find(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!", this); return null; }
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            Coroutine c = StartCoroutine(routine);
            if (c != null) c.methodName = methodName;
            return c;
        }

        public void StopCoroutine(IEnumerator routine) { Coroutine.StopWhere(c => c.owner == this && c.routine == routine); }
        public void StopCoroutine(Coroutine routine) { Coroutine.StopWhere(c => c == routine); }
        public void StopCoroutine(string methodName) { Coroutine.StopWhere(c => c.owner == this && c.methodName == methodName); }
        public void StopAllCoroutines() { Coroutine.StopWhere(c => c.owner == this); }

        // ---- Invoke: a method called by name after a delay (scaled time), optionally repeating ----
        internal sealed class Invocation { public MonoBehaviour owner; public string method; public double due; public float repeat; }
        internal static readonly List<Invocation> invocations = new List<Invocation>();

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invocations.Add(new Invocation { owner = this, method = methodName, due = EngineHost.time + time, repeat = repeatRate });
        }

        public void CancelInvoke() { invocations.RemoveAll(i => i.owner == this); }
        public void CancelInvoke(string methodName) { invocations.RemoveAll(i => i.owner == this && i.method == methodName); }
        public bool IsInvoking() { return invocations.Any(i => i.owner == this); }
        public bool IsInvoking(string methodName) { return invocations.Any(i => i.owner == this && i.method == methodName); }

        internal static void RunInvokes()
        {
            foreach (Invocation i in invocations.ToArray())
            {
                if (i.due > EngineHost.time + 1e-6 || !invocations.Contains(i)) continue;
                if (i.repeat > 0f) i.due += i.repeat; else invocations.Remove(i);
                // A method name the type lacks is skipped silently here (Send returns null), while
                // Unity logs an error that the invoked method couldn't be called.
                if (i.owner.owner != null && i.owner.owner.live) Messages.Send(i.owner, i.method);
            }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    // A running coroutine. What it waits for is set from the value its routine yields:
    // null/other = next frame, WaitForSeconds = scaled time, WaitForEndOfFrame / WaitForFixedUpdate = that phase,
    // Coroutine or IEnumerator = that one finishing, WWW / AsyncOperation = isDone.
    public sealed class Coroutine : YieldInstruction
    {
        internal enum Phase { Frame, EndOfFrame, Fixed }
        internal static readonly List<Coroutine> running = new List<Coroutine>();

        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool done;
        object waitFor;
        double resumeAt;
        int yieldedFrame;
        Phase phase;
        Coroutine parent;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, Coroutine parent)
        {
            var c = new Coroutine { owner = owner, routine = routine, parent = parent };
            running.Add(c);
            c.Advance();
            return c;
        }

        void Advance()
        {
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e, owner); more = false; }
            if (!more) { Finish(); return; }
            object y = routine.Current;
            yieldedFrame = EngineHost.frameCount;
            waitFor = y;
            phase = y is WaitForEndOfFrame ? Phase.EndOfFrame : y is WaitForFixedUpdate ? Phase.Fixed : Phase.Frame;
            if (y is WaitForSeconds w) resumeAt = EngineHost.time + w.seconds;
            if (y is IEnumerator nested) waitFor = Start(owner, nested, this);
            else if (y is Coroutine child) { if (!child.done) child.parent = this; }
        }

        void Finish()
        {
            done = true;
            running.Remove(this);
            if (parent != null && !parent.done && parent.waitFor == this && running.Contains(parent)) parent.Advance();
        }

        bool Ready(Phase now)
        {
            if (phase != now) return false;
            if (now == Phase.Frame && yieldedFrame >= EngineHost.frameCount && !(waitFor is Coroutine)) return false;
            switch (waitFor)
            {
                case Coroutine c: return c.done;
                case WaitForSeconds _: return EngineHost.time >= resumeAt - 1e-6;
                case WWW www: return www.isDone;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        internal static void Resume(Phase now)
        {
            foreach (Coroutine c in running.ToArray())
                if (!c.done && running.Contains(c) && c.Ready(now)) c.Advance();
        }

        internal static void StopWhere(Predicate<Coroutine> match)
        {
            foreach (Coroutine c in running.Where(c => match(c)).ToArray())
            {
                c.done = true;
                running.Remove(c);
            }
        }
    }

    // Finds and calls the engine's messages (Awake, Start, Update...) by name, public or private, as Unity does.
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .Where(x => x.Name == name && !x.IsGenericMethodDefinition)
                     .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return cache[(type, name)] = m;
        }

        internal static bool Has(Object target, string name) { return Find(target.GetType(), name) != null; }

        // Calls the message if the type has it; returns what it returned (for an IEnumerator Start).
        internal static object Send(Object target, string name, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return null;
            int n = m.GetParameters().Length;
            try { return m.Invoke(target, n == 0 ? null : args.Length == n ? args : new object[n]); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, target); }
            return null;
        }
    }
}
