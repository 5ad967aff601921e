// Stand-in for the Unity engine's animation, sound, UI, timeline, scene and event modules (not the
// engine itself): each keeps what it is told, for the host to read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        internal HashSet<string> triggers = new HashSet<string>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        // A trigger stays on until the animator's next update, when the next frame starts.
        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }

        public bool GetBool(string name) => bools.GetValueOrDefault(name) || triggers.Contains(name);
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }

    // A blank placeholder for art.
    public class Sprite : Object { }
}

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float minValue = 0;
        public float maxValue = 1;
        float current;

        public float value
        {
            get => current;
            set => current = Math.Clamp(value, minValue, maxValue);
        }
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.Playables
{
    public class PlayableDirector : Behaviour
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    // Scenes are not written: the scene asked for is only kept for the host to read.
    public static class SceneManager
    {
        internal static Scene active = new Scene { buildIndex = -1 };

        public static void LoadScene(int sceneBuildIndex)
        {
            active = new Scene { buildIndex = sceneBuildIndex };
        }

        public static void LoadScene(string sceneName)
        {
            active = new Scene { buildIndex = -1, name = sceneName };
        }

        public static Scene GetActiveScene() => active;
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        List<Action> listeners = new List<Action>();

        public void AddListener(Action call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (Action call in listeners)
                call();
        }
    }

    public class UnityEvent<T0> { }
}
