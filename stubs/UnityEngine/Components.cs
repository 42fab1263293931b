// Stands in for the Unity engine's rendering, audio and UI components: each keeps what it is given, and no picture or sound is made.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Component
    {
        internal Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => floats[name] = value;

        internal override Component Copy()
        {
            Animator copy = (Animator)base.Copy();
            copy.floats = new Dictionary<string, float>(floats);
            return copy;
        }
    }

    public class Light : Behaviour
    {
        public float spotAngle;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize;
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        public Color color;
    }

    public class Renderer : Component
    {
        Material shared;

        public Material material => shared ??= new Material();

        internal override Component Copy()
        {
            Renderer copy = (Renderer)base.Copy();
            copy.shared = shared is null ? null : new Material { color = shared.color };
            return copy;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Pause() => isPlaying = false;

        public void Stop() => isPlaying = false;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        /// <summary>
        /// Always stores the value and returns true, unlike Unity, which returns false when the
        /// mixer exposes no parameter by that name.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            floats[name] = value;
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Scrollbar : Behaviour
    {
        public float value;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";

        public void SetText(string sourceText) => text = sourceText;
    }
}
