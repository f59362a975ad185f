// Stand-in for Unity's engine: the frame loop that Unity runs, with scenes, Application and
// SceneManager. Engine is the stand-in's own class: the start registers scenes and steps frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> _destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<int, Action> _scenes = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> _methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static int? pendingScene;

        public static void RegisterScene(int buildIndex, Action build) { _scenes[buildIndex] = build; }

        /// <summary>Destroys every object and builds the scene registered for that index, at once.</summary>
        public static void LoadScene(int buildIndex)
        {
            pendingScene = null;
            foreach (GameObject o in objects.ToList())
            {
                DestroyNow(o);
            }
            _coroutines.Clear();
            _destroys.Clear();
            Application.isPlaying = true;
            _scenes[buildIndex]();
        }

        /// <summary>Runs one frame in Unity's order.</summary>
        public static void Step()
        {
            Time.frameCount++;
            Input.NextFrame();
            List<MonoBehaviour> fresh;
            // In this stub, Awake waits for the next Step and reaches only enabled components.
            // Unity calls Awake as soon as an active object gets the component, even when the
            // component is disabled.
            while ((fresh = Behaviours().Where(b => !b.awoken).ToList()).Count > 0)
            {
                foreach (MonoBehaviour b in fresh)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                    if (b.isActiveAndEnabled) Send(b, "OnEnable");
                }
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            // FixedUpdate and one physics step run exactly once per Step here. Unity runs
            // FixedUpdate zero or more times per frame, depending on the fixed timestep.
            Broadcast("FixedUpdate");
            Physics2D.Step();
            Broadcast("Update");
            ResumeCoroutines(false);
            Broadcast("LateUpdate");
            ResumeCoroutines(true);
            foreach (var pending in _destroys.Where(d => d.Value <= Time.time + 1e-4f).ToList())
            {
                _destroys.Remove(pending);
                DestroyNow(pending.Key);
            }
            if (pendingScene.HasValue)
            {
                LoadScene(pendingScene.Value);
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return components.OfType<MonoBehaviour>().Where(b => b.isActiveAndEnabled && !b.destroyed).ToList();
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
            {
                if (b.isActiveAndEnabled) Send(b, message);
            }
        }

        /// <summary>Calls the method of that name, private or inherited, the most derived one winning.</summary>
        internal static void Send(MonoBehaviour target, string message, params object[] args)
        {
            if (target.destroyed) return;
            MethodInfo method = Method(target.GetType(), message, args.Length);
            if (method == null) return;
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        static MethodInfo Method(Type type, string name, int parameters)
        {
            var key = (type, name, parameters);
            if (!_methods.TryGetValue(key, out MethodInfo found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                }
                _methods[key] = found;
            }
            return found;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner, routine = routine };
            _coroutines.Add(coroutine);
            Advance(coroutine, false);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in _coroutines.Where(c => c.owner == (object)owner).ToList())
            {
                c.done = true;
                _coroutines.Remove(c);
            }
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in _coroutines.ToList())
            {
                if (c.done) continue;
                bool ready = endOfFrame
                    ? c.waitingOn is WaitForEndOfFrame && !(c.lastFrame == Time.frameCount && c.lastAtEndOfFrame)
                    : c.lastFrame < Time.frameCount && (c.waitingOn == null || c.waitingOn is WaitForSeconds && Time.time >= c.resumeTime - 1e-4f);
                if (ready) Advance(c, endOfFrame);
            }
        }

        static void Advance(Coroutine c, bool endOfFrame)
        {
            c.lastFrame = Time.frameCount;
            c.lastAtEndOfFrame = endOfFrame;
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                more = false;
            }
            if (c.done) return;
            if (!more)
            {
                c.done = true;
                _coroutines.Remove(c);
                if (c.waiter != null && !c.waiter.done) Advance(c.waiter, endOfFrame);
                return;
            }
            c.waitingOn = c.routine.Current;
            if (c.waitingOn is WaitForSeconds wait)
            {
                c.resumeTime = Time.time + wait.seconds;
            }
            if (c.waitingOn is Coroutine child)
            {
                if (child.done) c.waitingOn = null;
                else child.waiter = c;
            }
        }

        internal static void Destroy(Object obj, float delay)
        {
            if ((object)obj != null) _destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.Children()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) RemoveComponent(c);
                go.transform.Detach();
                objects.Remove(go);
            }
            else if (obj is Component component)
            {
                go = component.gameObject;
                // This stub skips a Transform without a word, where Unity logs an error and
                // refuses to destroy it.
                if (obj is Transform) return;
                RemoveComponent(component);
                go.components.Remove(component);
            }
            obj.destroyed = true;
        }

        static void RemoveComponent(Component c)
        {
            if (c is MonoBehaviour b) StopCoroutines(b);
            components.Remove(c);
            c.destroyed = true;
        }
    }

    public static class Application
    {
        /// <summary>False once Quit has been called: the frame loop ends.</summary>
        public static bool isPlaying { get; internal set; } = true;

        /// <summary>
        /// Here Quit only clears isPlaying. In a built Unity player it closes the application.
        /// </summary>
        public static void Quit() { isPlaying = false; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the frame's end, every object is destroyed and the scene of that index is built.</summary>
        public static void LoadScene(int sceneBuildIndex) { Engine.pendingScene = sceneBuildIndex; }
    }
}
