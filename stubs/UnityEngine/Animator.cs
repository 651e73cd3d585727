// Stand-in for UnityEngine.Animator (the Unity engine is not here): states the host lists with their length and events; Play/SetTrigger/SetBool enter them and the events call methods on the GameObject in time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        [Serializable]
        class State
        {
            public string name;
            public float length;
            public List<(float time, string method)> events;
        }

        List<State> states = new List<State>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        State current;
        float elapsed;
        int eventsRaised;

        public float speed { get; set; } = 1f;

        public string currentState { get; private set; }

        // The state the controller enters whenever its GameObject is switched on (the host names it; none by default).
        public string entryState { get; set; }

        internal void Enter()
        {
            if (entryState != null) Play(entryState);
        }

        public void AddState(string stateName, float length, params (float time, string method)[] events)
        {
            List<(float time, string method)> sorted = new List<(float time, string method)>(events);
            sorted.Sort((a, b) => a.time.CompareTo(b.time));
            states.RemoveAll(state => state.name == stateName);
            states.Add(new State { name = stateName, length = length, events = sorted });
        }

        public void Play(string stateName)
        {
            Play(stateName, -1, 0f);
        }

        /// <summary>
        /// An unknown name still becomes currentState, with nothing playing and no warning; Unity
        /// logs that the state could not be found.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            currentState = stateName;
            current = states.Find(state => state.name == stateName);
            elapsed = current == null ? 0f : normalizedTime * current.length;
            eventsRaised = 0;
        }

        /// <summary>
        /// Plays the state that has this name, if there is one; in Unity a trigger only sets a
        /// parameter that the controller's transitions read.
        /// </summary>
        public void SetTrigger(string name)
        {
            if (states.Exists(state => state.name == name)) Play(name);
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
            if (value && states.Exists(state => state.name == name)) Play(name);
        }

        internal void Advance(float deltaTime)
        {
            if (current == null || speed == 0f || elapsed > current.length) return;
            elapsed += deltaTime * speed;
            State playing = current;
            while (current == playing && eventsRaised < playing.events.Count && playing.events[eventsRaised].time <= Mathf.Min(elapsed, playing.length) + 1e-5f)
            {
                string method = playing.events[eventsRaised++].method;
                gameObject.SendMessage(method);
            }
        }
    }
}
