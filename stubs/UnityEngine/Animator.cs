// Stand-in for Unity's Animator (UnityEngine): own code; keeps its integer parameters and raises the animation
// events that the host gives it, by method name, as Unity's clips do.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorUpdateMode
    {
        Normal,
        /// <summary>
        /// Unity's enum has another mode at value 1, so UnscaledTime is 2 there but 1 here.
        /// </summary>
        UnscaledTime
    }

    public class Animator : Behaviour
    {
        [Serializable]
        private struct AnimEvent
        {
            public string parameter;
            public int value;
            public float time;
            public string method;
        }

        public AnimatorUpdateMode updateMode;
        private List<AnimEvent> events = new List<AnimEvent>();
        private List<AnimEvent> pending = new List<AnimEvent>();
        private Dictionary<string, int> integers = new Dictionary<string, int>();

        // When the integer parameter is set to value, method is sent to this object's components time seconds later.
        public void AddEvent(string parameter, int value, float time, string method)
        {
            events.Add(new AnimEvent { parameter = parameter, value = value, time = time, method = method });
        }

        public int GetInteger(string name)
        {
            int value;
            // An unknown name gives 0 without the warning Unity logs, and SetInteger likewise
            // creates the parameter instead of warning.
            integers.TryGetValue(name, out value);
            return value;
        }

        public void SetInteger(string name, int value)
        {
            if (GetInteger(name) == value)
            {
                return;
            }
            integers[name] = value;
            pending.RemoveAll(e => e.parameter == name);
            foreach (AnimEvent e in events)
            {
                if (e.parameter == name && e.value == value)
                {
                    pending.Add(e);
                }
            }
        }

        private void Update()
        {
            float dt = updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
            for (int i = 0; i < pending.Count; i++)
            {
                AnimEvent e = pending[i];
                e.time -= dt;
                pending[i] = e;
            }
            while (true)
            {
                int due = -1;
                for (int i = 0; i < pending.Count; i++)
                {
                    if (pending[i].time <= 0 && (due < 0 || pending[i].time < pending[due].time))
                    {
                        due = i;
                    }
                }
                if (due < 0)
                {
                    break;
                }
                string method = pending[due].method;
                pending.RemoveAt(due);
                Host.SendMessage(gameObject, method, null);
            }
        }
    }
}
