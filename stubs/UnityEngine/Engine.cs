// A stand-in for the Unity engine: the scene and the frame loop that Unity runs, and the
// Inspector's part. Engine is the one class here that Unity itself does not have.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<(MonoBehaviour owner, string name, IEnumerator routine, float due)> timers = new List<(MonoBehaviour owner, string name, IEnumerator routine, float due)>();
        internal static int frame;

        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // One frame of Time.deltaTime: wake and start, FixedUpdate and physics unless time stands
        // still, Update, due Invokes and coroutines, then destroyed objects leave the scene.
        public static void Step()
        {
            List<MonoBehaviour> behaviours = Components<MonoBehaviour>();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.stage == 0))
            {
                behaviour.stage = 1;
                Call(behaviour, "Awake", null);
                Call(behaviour, "OnEnable", null);
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.stage == 1))
            {
                behaviour.stage = 2;
                Call(behaviour, "Start", null);
            }
            if (Time.timeScale > 0f)
            {
                behaviours.ForEach(b => Call(b, "FixedUpdate", null));
                Physics2D.Simulate();
            }
            behaviours.ForEach(b => Call(b, "Update", null));

            foreach (var timer in timers.ToList())
            {
                if (timer.due <= Time.time && timers.Remove(timer) && timer.owner)
                {
                    if (timer.routine == null)
                        Call(timer.owner, timer.name, null);
                    else
                        Resume(timer.owner, timer.routine);
                }
            }

            foreach (Object obj in doomed)
            {
                obj.destroyed = true;
                if (obj is GameObject gameObject && objects.Remove(gameObject))
                    gameObject.components.ForEach(c => c.destroyed = true);
            }
            doomed.Clear();
            Time.time += Time.deltaTime;
            frame++;
        }

        // Sets a field by name, public or [SerializeField] private.
        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, Members).SetValue(target, value);
        }

        internal static List<T> Components<T>() => objects.SelectMany(o => o.components).OfType<T>().ToList();

        // A message is found by name on the component's own type, private or public.
        internal static void Call(Component target, string message, object arg)
        {
            MethodInfo method = target.GetType().GetMethod(message, Members);
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { arg }, null);
        }

        internal static void Send(GameObject target, string message, object arg)
        {
            if (target)
                target.components.OfType<MonoBehaviour>().ToList().ForEach(b => Call(b, message, arg));
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                timers.Add((owner, null, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
        }
    }
}
