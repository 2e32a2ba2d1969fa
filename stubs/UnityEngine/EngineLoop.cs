// Stand-in for the Unity engine's player loop (not rebuilt here): frames, time, input, coroutines
// and Invoke. EngineLoop.Frame does what Unity does once a frame; tests and the example call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> world = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static int frameCount;

        /// <summary>Runs one frame of the given length in real seconds.</summary>
        public static void Frame(float seconds)
        {
            frameCount++;
            // No cap applies here, so a long frame gives its whole length as deltaTime, while
            // Unity limits deltaTime to Time.maximumDeltaTime.
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            // Real time moves only when a frame is run, whereas Unity's realtimeSinceStartup
            // follows the wall clock.
            Time.realtimeSinceStartup += seconds;
            Input.NextFrame();

            foreach (var mb in Live())
                if (!mb.started && Runs(mb)) { mb.started = true; Lifecycle.Call(mb, "Start"); }
            // FixedUpdate runs at most once a frame here, whatever the frame's length. Unity runs
            // it as many times as fixedDeltaTime fits into the time passed, which may be zero or
            // several.
            if (Time.timeScale > 0)
            {
                float delta = Time.deltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (var mb in Live()) if (mb.started && Runs(mb)) Lifecycle.Call(mb, "FixedUpdate");
                Time.deltaTime = delta;
            }
            foreach (var mb in Live()) if (mb.started && Runs(mb)) Lifecycle.Call(mb, "Update");

            foreach (var co in coroutines.ToList()) co.StepIfDue();
            coroutines.RemoveAll(c => c.done || c.stopped);

            foreach (var inv in invokes.ToList())
            {
                while (invokes.Contains(inv) && !inv.owner.destroyed && Time.time >= inv.due - 1e-4)
                {
                    if (inv.rate > 0) inv.due += inv.rate; else invokes.Remove(inv);
                    Lifecycle.Find(inv.owner.GetType(), inv.method).Invoke(inv.owner, null);
                }
            }
            invokes.RemoveAll(i => i.owner.destroyed);

            var doomed = destroyQueue.ToList();
            destroyQueue.Clear();
            doomed.ForEach(Lifecycle.DestroyNow);
        }

        /// <summary>Empties the world between runs: objects, coroutines, invokes, clock and keys.</summary>
        public static void Reset()
        {
            world.ToList().ForEach(Lifecycle.DestroyNow);
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            frameCount = 0;
            Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0;
            Time.timeScale = 1;
            Input.Clear();
        }

        static IEnumerable<MonoBehaviour> Live() =>
            world.ToList().SelectMany(g => g.components.ToList()).OfType<MonoBehaviour>();

        static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
    }

    public static class Time
    {
        public static float deltaTime, time, timeScale = 1, realtimeSinceStartup;
        public static float fixedDeltaTime = 0.02f;
    }

    /// <summary>
    /// Only three keys exist here; Unity's KeyCode names the whole keyboard.
    /// </summary>
    public enum KeyCode { Space, Escape, D }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), changed = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        /// <summary>There is no keyboard here: this presses or releases a key for the next frame.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (held.Contains(key) == pressed) return;
            if (pressed) held.Add(key); else held.Remove(key);
            changed.Add(key);
        }
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        internal static void NextFrame()
        {
            down = new HashSet<KeyCode>(changed.Where(held.Contains));
            up = new HashSet<KeyCode>(changed.Where(k => !held.Contains(k)));
            changed.Clear();
        }
        internal static void Clear() { held.Clear(); changed.Clear(); down.Clear(); up.Clear(); }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator routine;
        internal bool done, stopped, realtime;
        internal float resumeAt;
        internal int lastFrame;
        internal Coroutine waitFor;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var co = new Coroutine { owner = owner, routine = routine, name = name };
            EngineLoop.coroutines.Add(co);
            co.Step();
            return co;
        }

        internal void StepIfDue()
        {
            if (done || stopped) return;
            if (owner.destroyed || !owner.gameObject.activeInHierarchy) { stopped = true; return; }
            if (lastFrame == EngineLoop.frameCount || (waitFor != null && !waitFor.done && !waitFor.stopped)) return;
            float now = realtime ? Time.realtimeSinceStartup : Time.time;
            if (now >= resumeAt - 1e-4) Step();
        }

        void Step()
        {
            lastFrame = EngineLoop.frameCount;
            if (!routine.MoveNext()) { done = true; return; }
            realtime = routine.Current is WaitForSecondsRealtime;
            waitFor = routine.Current as Coroutine;
            resumeAt = routine.Current is WaitForSeconds w ? Time.time + w.seconds
                : routine.Current is WaitForSecondsRealtime r ? Time.realtimeSinceStartup + r.seconds : 0;
        }
    }

    class Invocation
    {
        public MonoBehaviour owner;
        public string method;
        public float due, rate;
    }
}
