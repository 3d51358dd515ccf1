// Stand-in for Unity's MonoBehaviour, coroutines and frame loop: not Unity, only what the project calls.
// Engine (host) is how the host's part drives frames and reads the screen.
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal static readonly List<MonoBehaviour> Live = new List<MonoBehaviour>();
        internal bool started;
        private List<Coroutine> m_routines;

        /// <summary>
        /// Enters the scene: Awake now, Start before the first Update.
        /// </summary>
        internal void Register()
        {
            started = false;
            m_routines = new List<Coroutine>();
            Live.Add(this);
            Call("Awake");
        }

        /// <summary>
        /// Runs the routine up to its first yield at once, then each frame as it asks.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { routine = routine };
            if (coroutine.Resume())
            {
                m_routines.Add(coroutine);
            }
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine)
        {
            m_routines.Remove(coroutine);
        }

        internal void StepCoroutines()
        {
            foreach (Coroutine coroutine in m_routines.ToArray())
            {
                if (Time.time >= coroutine.resumeAt && !coroutine.Resume())
                {
                    m_routines.Remove(coroutine);
                }
            }
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal float resumeAt;

        internal bool Resume()
        {
            if (!routine.MoveNext())
            {
                return false;
            }
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            resumeAt = wait != null ? Time.time + wait.seconds : 0f;
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
    }

    /// <summary>
    /// Host: frames and a text view of the screen.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// One frame: Time, then Start, Update and coroutines of the behaviours in the scene.
        /// </summary>
        public static void Step(float seconds)
        {
            Time.deltaTime = seconds;
            Time.time += seconds;
            List<MonoBehaviour> live = MonoBehaviour.Live.FindAll(b => b.gameObject.activeInHierarchy);
            foreach (MonoBehaviour b in live)
            {
                if (b.enabled && !b.started)
                {
                    b.started = true;
                    b.Call("Start");
                }
            }
            foreach (MonoBehaviour b in live)
            {
                if (b.enabled && b.started)
                {
                    b.Call("Update");
                }
            }
            foreach (MonoBehaviour b in live)
            {
                b.StepCoroutines();
            }
        }

        /// <summary>
        /// One object a line, two spaces a level deeper: its name, "inactive" where it is, a label's
        /// text in quotes and a slider's value.
        /// </summary>
        public static string Describe(Transform root)
        {
            StringBuilder text = new StringBuilder();
            Describe(root, 0, text);
            return text.ToString();
        }

        private static void Describe(Transform t, int depth, StringBuilder text)
        {
            GameObject go = t.gameObject;
            text.Append(' ', depth * 2).Append(go.name);
            if (!go.activeSelf)
            {
                text.Append(" inactive");
            }
            UILabel label = go.GetComponent<UILabel>();
            if (label != null)
            {
                text.Append(" \"").Append(label.text).Append('"');
            }
            UISlider slider = go.GetComponent<UISlider>();
            if (slider != null)
            {
                text.Append(' ').Append(slider.value);
            }
            text.AppendLine();
            foreach (Transform child in t)
            {
                Describe(child, depth + 1, text);
            }
        }
    }
}
