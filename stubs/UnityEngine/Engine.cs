// Stand-in for the Unity engine's host (not Unity's code): one scene and its frames at a fixed 0.02 s. Physics is not
// simulated: the example and the tests say when objects meet through Touch.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<GameObject> s_Doomed = new List<GameObject>();
        static readonly List<Routine> s_Routines = new List<Routine>();
        static int s_Frame;

        class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Steps;
            public int Frame;
            public float At;
        }

        public static void NewScene()
        {
            s_Objects.Clear();
            s_Doomed.Clear();
            s_Routines.Clear();
            s_Frame = 0;
            Time.time = 0;
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        // Start before a behaviour's first update, then FixedUpdate, Update, OnAnimatorIK, coroutines, and the Destroys.
        public static void Frame()
        {
            s_Frame++;
            Time.time += Time.deltaTime;
            for (bool started = true; started;)
            {
                started = false;
                foreach (var behaviour in Behaviours().Where(b => !b.m_Started && b.isActiveAndEnabled))
                {
                    started = behaviour.m_Started = true;
                    if (!behaviour.m_Awoken) behaviour.Wake();
                    behaviour.Call("Start");
                }
            }
            foreach (var message in new[] { "FixedUpdate", "Update", "OnAnimatorIK" })
                foreach (var behaviour in Behaviours())
                    if (behaviour.m_Started && behaviour.isActiveAndEnabled && (message != "OnAnimatorIK" || behaviour.GetComponent<Animator>()?.isActiveAndEnabled == true))
                        behaviour.Call(message);
            foreach (var routine in s_Routines.ToList())
            {
                if (!routine.Owner.gameObject.activeInHierarchy) s_Routines.Remove(routine);
                else if (s_Frame >= routine.Frame && Time.time >= routine.At) Step(routine);
            }
            foreach (var doomed in s_Doomed)
            {
                foreach (var t in doomed.transform.Tree().ToList())
                {
                    t.gameObject.m_Destroyed = true;
                    s_Objects.Remove(t.gameObject);
                }
                doomed.transform.Reparent(null);
            }
            s_Doomed.Clear();
            s_Routines.RemoveAll(routine => routine.Owner.gameObject.m_Destroyed);
        }

        // Sends a trigger or collision message to both objects, each told of the other.
        public static void Touch(string message, GameObject a, GameObject b)
        {
            a.SendMessage(message, Contact(message, b), SendMessageOptions.DontRequireReceiver);
            b.SendMessage(message, Contact(message, a), SendMessageOptions.DontRequireReceiver);
        }

        static object Contact(string message, GameObject other) => message.StartsWith("OnCollision") ? new Collision(other) : other.GetComponent<Collider>();

        static List<MonoBehaviour> Behaviours() => s_Objects.SelectMany(o => o.m_Components.OfType<MonoBehaviour>()).ToList();

        internal static void Run(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { Owner = owner, Steps = steps };
            s_Routines.Add(routine);
            Step(routine);
        }

        // yield null waits for the next frame; WaitForSeconds until Time.time has reached its end.
        static void Step(Routine routine)
        {
            if (!routine.Steps.MoveNext())
            {
                s_Routines.Remove(routine);
                return;
            }
            routine.Frame = s_Frame + 1;
            routine.At = routine.Steps.Current is WaitForSeconds wait ? Time.time + wait.m_Seconds : 0;
        }
    }
}
