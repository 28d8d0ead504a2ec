// Stands in for the built-in components and assets src uses: Animator (clips and their animation
// events come from the scene table through AddClip), AudioSource (records what it plays, plays
// nothing), BoxCollider2D, and the blank assets AudioClip, Texture, Texture2D and TextAsset.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class TextAsset : Object
    {
        public string text
        {
            get { return ""; }
        }
    }

    public class BoxCollider2D : Behaviour
    {
        [SerializeField]
        Vector2 m_Size = new Vector2(1, 1);

        public Vector2 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField]
        AudioClip m_Clip;
        [SerializeField]
        bool m_Loop;
        [SerializeField]
        float m_Volume = 1f;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = value; }
        }

        /// <summary>
        /// Adds the clip's name to Engine.PlayedClips.
        /// </summary>
        public void Play()
        {
            if (m_Clip != null)
            {
                lock (Engine.PlayedClips)
                {
                    Engine.PlayedClips.Add(m_Clip.name);
                }
            }
        }

        public void Stop()
        {
        }
    }

    public class Animator : Behaviour
    {
        [Serializable]
        class Clip
        {
            public string state;
            public float length;
            public string[] events;
        }

        [SerializeField]
        List<Clip> clips = new List<Clip>();
        Clip playing;
        float elapsed;

        public float speed { get; set; } = 1f;

        /// <summary>
        /// Not Unity's: the scene table gives the controller's states. When a played state has run
        /// for length seconds of game time (divided by speed), each event ("Method" or
        /// "Method:argument") is called on every component of this object, as animation events are.
        /// </summary>
        public void AddClip(string state, float length, params string[] events)
        {
            clips.RemoveAll(c => c.state == state);
            clips.Add(new Clip { state = state, length = length, events = events });
        }

        public void Play(string stateName)
        {
            Play(stateName, -1, 0f);
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            playing = clips.Find(c => c.state == stateName);
            if (playing == null)
            {
                Debug.LogWarning("Animator.GotoState: State could not be found: " + stateName);
                return;
            }
            elapsed = normalizedTime * playing.length;
        }

        void Update()
        {
            if (playing == null)
            {
                return;
            }
            elapsed += Time.deltaTime * speed;
            if (elapsed + 1e-5f < playing.length)
            {
                return;
            }
            Clip done = playing;
            playing = null;
            foreach (string e in done.events)
            {
                Engine.AnimationEvent(gameObject, e);
            }
        }
    }
}
