// A stand-in for Unity, not Unity: only the members that src/PrologueController.cs calls, plus the
// engine's own part (Engine), which plays frames for one behaviour on game time with a fixed step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour
    {
        internal Engine engine;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>
        /// Runs the routine at once up to its first yield, then keeps it until its wait is over.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Resume(new Coroutine { routine = routine });
        }

        internal void Resume(Coroutine coroutine)
        {
            coroutines.Remove(coroutine);
            if (!coroutine.routine.MoveNext()) return;
            coroutine.frame = engine.frame;
            coroutine.wake = engine.Time + ((WaitForSeconds)coroutine.routine.Current).seconds;
            coroutines.Add(coroutine);
        }
    }

    internal class Coroutine
    {
        public IEnumerator routine;
        public int frame;
        public double wake;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public enum KeyCode
    {
        Return = 13
    }

    public static class Input
    {
        internal static KeyCode? down;

        /// <summary>
        /// True only during the frame in which the key went down.
        /// </summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return down == key;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    /// <summary>
    /// Plays frames for one behaviour. The first frame calls Start; each frame calls Update and then
    /// goes on with the coroutines whose wait is over, never in the frame in which they yielded.
    /// </summary>
    public class Engine
    {
        /// <summary>
        /// Game time between two frames: fine, so that a wait ends close to its time, and exact in
        /// binary, so that game time never drifts.
        /// </summary>
        public const double Step = 1.0 / 1024;

        readonly MonoBehaviour behaviour;
        internal int frame = -1;

        public Engine(MonoBehaviour behaviour)
        {
            this.behaviour = behaviour;
            behaviour.engine = this;
        }

        /// <summary>
        /// Game time of the frame played last, in seconds.
        /// </summary>
        public double Time => frame * Step;

        public bool Waiting => behaviour.coroutines.Count > 0;

        public void Frame(KeyCode? keyDown = null)
        {
            frame++;
            Input.down = keyDown;
            if (frame == 0) Call("Start");
            Call("Update");
            foreach (var coroutine in behaviour.coroutines.ToArray())
            {
                if (coroutine.frame < frame && Time >= coroutine.wake) behaviour.Resume(coroutine);
            }
            Input.down = null;
        }

        public void FramesUntilIdle()
        {
            while (Waiting) Frame();
        }

        // Unity calls Start and Update by name, private or not.
        void Call(string name)
        {
            behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
        }
    }
}

// The script names these namespaces in `using` but calls nothing from them.
namespace UnityEngine.SceneManagement
{
}

namespace UnityEngine.Events
{
}
