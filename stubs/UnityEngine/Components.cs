// Stand-in for the Unity engine (UnityEngine): the built-in components and assets that src uses,
// as plain state (Animator triggers are recorded and reported to the host for animation events).
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();

        public void SetTrigger(string name)
        {
            triggers.Add(name);
            Engine.Trigger?.Invoke(this, name);
        }
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public AudioClip clip;
        public float pitch = 1f;
        public float volume = 1f;
        public bool loop;
        private bool playing;

        public bool isPlaying
        {
            get { return playing; }
        }

        public void Play()
        {
            playing = true;
        }

        public void Pause()
        {
            playing = false;
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                GameObject go = Engine.AllObjects().FirstOrDefault(g => g.tag == "MainCamera" && g.activeInHierarchy);
                return go == null ? null : go.GetComponent<Camera>();
            }
        }
    }
}
