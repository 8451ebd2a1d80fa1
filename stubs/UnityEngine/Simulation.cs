// Stand-in for the Unity engine's player loop: simulated time in fixed frames, the lifecycle
// messages, coroutines, tweens and the end of the frame. The host and the tests drive it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Simulation
    {
        /// <summary>
        /// 1/16 s is exact in binary, so a one-second wait lands on the second.
        /// </summary>
        public const float Step = 1f / 16f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object target, double at)> destroys = new List<(Object, double)>();
        internal static readonly List<Action> endOfFrame = new List<Action>();
        internal static double time;
        internal static int frameCount;

        /// <summary>
        /// The live objects that have no parent, in the order they were made.
        /// </summary>
        public static IEnumerable<GameObject> Roots
        {
            get { return objects.Where(o => o.transform.parent is null).ToList(); }
        }

        /// <summary>
        /// Runs frames until the given simulated time has passed.
        /// </summary>
        public static void Run(double seconds)
        {
            for (double end = time + seconds; time < end;)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            time += Step;
            frameCount++;
            foreach (MonoBehaviour behaviour in behaviours.ToList())
            {
                if (behaviour.enabledNow && !behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours.ToList())
            {
                if (behaviour.enabledNow && behaviour.started)
                {
                    behaviour.Call("Update");
                }
            }
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (!coroutine.done && !coroutine.atEndOfFrame && frameCount >= coroutine.resumeFrame && time >= coroutine.resumeAt)
                {
                    coroutine.Step();
                }
            }
            DG.Tweening.Tween.UpdateAll(Step);
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (!coroutine.done && coroutine.atEndOfFrame)
                {
                    coroutine.Step();
                }
            }
            foreach (Action action in endOfFrame.ToList())
            {
                endOfFrame.Remove(action);
                action();
            }
            foreach ((Object target, double at) destroy in destroys.ToList())
            {
                if (destroy.at <= time)
                {
                    destroys.Remove(destroy);
                    Remove(destroy.target);
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        /// <summary>
        /// Sends a message such as OnApplicationPause to every active script.
        /// </summary>
        public static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour behaviour in behaviours.ToList())
            {
                if (behaviour.enabledNow)
                {
                    behaviour.Call(message, args);
                }
            }
        }

        /// <summary>
        /// Clears every object, tween and coroutine and sets the time back to 0.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject o in objects)
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            destroys.Clear();
            endOfFrame.Clear();
            DG.Tweening.Tween.KillAll();
            Input.touches = new Touch[0];
            time = 0;
            frameCount = 0;
        }

        /// <summary>
        /// Brings the scripts under an object in line with whether they are active in the
        /// hierarchy: Awake and OnEnable when they become active, OnDisable when they stop.
        /// </summary>
        internal static void Refresh(GameObject root)
        {
            foreach (Component component in root.components.ToList())
            {
                if (!(component is MonoBehaviour behaviour))
                {
                    continue;
                }
                bool active = root.activeInHierarchy && !behaviour.destroyed;
                if (active && !behaviour.enabledNow)
                {
                    if (!behaviour.awoken)
                    {
                        behaviour.awoken = true;
                        behaviour.Call("Awake");
                    }
                    if (root.activeInHierarchy)
                    {
                        behaviour.enabledNow = true;
                        behaviour.Call("OnEnable");
                    }
                }
                else if (!active && behaviour.enabledNow)
                {
                    behaviour.enabledNow = false;
                    behaviour.StopAllCoroutines();
                    behaviour.Call("OnDisable");
                }
            }
            foreach (Transform child in root.transform)
            {
                Refresh(child.gameObject);
            }
        }

        private static void Remove(Object target)
        {
            if (target.destroyed)
            {
                return;
            }
            target.destroyed = true;
            if (target is GameObject gameObject)
            {
                Refresh(gameObject);
                gameObject.transform.Attach(null);
                Forget(gameObject);
            }
            else if (target is Component component)
            {
                Refresh(component.gameObject);
                component.gameObject.components.Remove(component);
                behaviours.Remove(component as MonoBehaviour);
            }
        }

        private static void Forget(GameObject gameObject)
        {
            gameObject.destroyed = true;
            objects.Remove(gameObject);
            foreach (Component component in gameObject.components)
            {
                component.destroyed = true;
                behaviours.Remove(component as MonoBehaviour);
            }
            foreach (Transform child in gameObject.transform)
            {
                Forget(child.gameObject);
            }
        }
    }
}
