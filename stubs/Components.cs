// A stand-in for Unity's sound, animation and rendering components, not Unity: with no sound output and no
// renderer, they print a trace line where a player would hear or see something.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        bool playing;

        public bool isPlaying => playing && enabled;

        public void Play()
        {
            if (enabled)
            {
                playing = true;
                Engine.Log(gameObject.name + " AudioSource Play");
            }
        }

        internal override void OnDisabled()
        {
            if (playing)
            {
                Stop();
            }
        }

        public void Stop()
        {
            playing = false;
            Engine.Log(gameObject.name + " AudioSource Stop");
        }
    }

    public class Animator : Behaviour
    {
        readonly HashSet<string> triggers = new HashSet<string>();

        /// <summary>
        /// Only the first time each trigger is set is printed.
        /// </summary>
        public void SetTrigger(string name)
        {
            if (triggers.Add(name))
            {
                Engine.Log(gameObject.name + " Animator trigger " + name);
            }
        }
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();

        public void SetFloat(int nameID, float value)
        {
            floats[nameID] = value;
        }

        public float GetFloat(int nameID)
        {
            return floats.GetValueOrDefault(nameID);
        }
    }

    public static class Shader
    {
        public static int PropertyToID(string name) => name.GetHashCode();
    }
}
