// Stand-in for the Unity engine: the player loop. It holds the scene's objects, runs Start, Update
// and the coroutines once a frame, takes destroyed objects away and switches scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        /// <summary>Game time of one frame, in seconds.</summary>
        internal const float Step = 0.02f;

        internal static List<GameObject> Objects = new List<GameObject>();
        internal static List<GameObject> Doomed = new List<GameObject>();
        /// <summary>The host's builder for each scene name.</summary>
        internal static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        internal static string Scene;
        internal static string NextScene;
        internal static TextWriter Output = Console.Out;
        internal static double Time;
        static List<Routine> routines = new List<Routine>();
        static long frame;

        class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            internal double resumeAt;
            internal long frame;
        }

        /// <summary>Runs a script's code; an exception is logged, as Unity does, and the frame goes on.</summary>
        internal static void Run(Action action, string where)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null)
                {
                    e = e.InnerException;
                }
                Output.WriteLine("ERROR " + e.GetType().Name + " in " + where + ": " + e.Message);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Resume(r);
        }

        static void Resume(Routine r)
        {
            bool more = false;
            Run(() => more = r.body.MoveNext(), r.owner.GetType().Name + " coroutine");
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.resumeAt = Time + (wait != null ? wait.seconds : 0);
            r.frame = frame;
        }

        /// <summary>
        /// One frame: Start for scripts not yet started whose object is shown, Update, the host's
        /// input event, the coroutines that are due, then the end of the frame.
        /// </summary>
        internal static void Frame(Action input)
        {
            frame++;
            Time += Step;
            List<MonoBehaviour> scripts = Objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in scripts.Where(b => !b.started))
            {
                if (b.gameObject.activeInHierarchy && !b.gameObject.destroyed)
                {
                    b.started = true;
                    b.Call("Start");
                }
            }
            foreach (MonoBehaviour b in scripts)
            {
                if (b.started && b.gameObject.activeInHierarchy && !b.gameObject.destroyed)
                {
                    b.Call("Update");
                }
            }
            if (input != null)
            {
                Run(input, "input");
            }
            foreach (Routine r in routines.ToList())
            {
                if (r.owner.gameObject.destroyed || !r.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(r);
                }
                else if (r.frame < frame && Time >= r.resumeAt - 1e-6)
                {
                    Resume(r);
                }
            }
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            Input.buttonDown = false;
            Input.keyDown = KeyCode.None;
            foreach (GameObject o in Doomed.ToList())
            {
                Destroy(o);
            }
            Doomed.Clear();
            if (NextScene != null)
            {
                Load(NextScene);
            }
        }

        static void Destroy(GameObject o)
        {
            foreach (Transform child in o.transform.children.ToList())
            {
                Destroy(child.gameObject);
            }
            o.destroyed = true;
            o.transform.parent = null;
            Objects.Remove(o);
        }

        /// <summary>Destroys every object of the scene, then builds the scene of that name.</summary>
        internal static void Load(string name)
        {
            NextScene = null;
            if (!Scenes.ContainsKey(name))
            {
                Output.WriteLine("ERROR scene '" + name + "' couldn't be loaded");
                return;
            }
            foreach (GameObject o in Objects.ToList())
            {
                o.destroyed = true;
            }
            Objects.Clear();
            routines.Clear();
            Scene = name;
            Output.WriteLine("[scene " + name + "]");
            Scenes[name]();
        }
    }
}
