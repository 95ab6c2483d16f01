// Stand-in for Unity's player loop (UnityEngine), the host's side of the engine: one call plays one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        class Routine
        {
            public MonoBehaviour owner;

            public IEnumerator body;

            public float wakeAt;
        }

        static readonly List<Routine> routines = new List<Routine>();

        static double elapsed;

        // Start once before an object's first frame, then FixedUpdate, the coroutines whose wait ran out on
        // scaled time, LateUpdate; the keys pressed this frame are cleared at its end.
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time = (float)(elapsed += Time.deltaTime);
            foreach (Component component in Live())
            {
                if (!component.started)
                {
                    component.started = true;
                    Call(component, "Start");
                }
            }
            // FixedUpdate runs exactly once a frame here, whatever the frame's length, and Update
            // never runs. Unity runs FixedUpdate on its own fixed step, zero or more times a
            // frame, and calls Update every frame.
            foreach (Component component in Live())
            {
                Call(component, "FixedUpdate");
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (!routine.owner || !routine.owner.gameObject.active)
                {
                    routines.Remove(routine);
                }
                else if (Time.time >= routine.wakeAt)
                {
                    routines.Remove(routine);
                    Resume(routine.owner, routine.body);
                }
            }
            foreach (Component component in Live())
            {
                Call(component, "LateUpdate");
            }
            Input.keysDown.Clear();
        }

        static List<Component> Live()
        {
            List<Component> live = new List<Component>();
            foreach (GameObject g in GameObject.scene.ToArray())
            {
                if (g.active)
                {
                    live.AddRange(g.components);
                }
            }
            return live;
        }

        // Runs the coroutine to its next yield.
        internal static void Resume(MonoBehaviour owner, IEnumerator body)
        {
            if (body.MoveNext())
            {
                WaitForSeconds wait = body.Current as WaitForSeconds;
                routines.Add(new Routine { owner = owner, body = body, wakeAt = Time.time + (wait != null ? wait.seconds : 0f) });
            }
        }

        internal static void Call(Component component, string message)
        {
            MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null && component)
            {
                method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }
}
