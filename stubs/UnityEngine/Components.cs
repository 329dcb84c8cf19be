// A plain stand-in for the Unity engine's sprites, animation, sound and UI button:
// no renderer and no sound device.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // No renderer: a sprite draws nothing.
    public class SpriteRenderer : Component
    {
        public bool flipX { get; set; }
    }

    // Keeps the parameters that the scripts set; no animation plays.
    public class Animator : Component
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var value) ? value : 0;
    }

    public class AudioClip : Object { }

    // No sound device: a sound is a printed line that names its clip.
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine("Sound: " + clip.name);
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            Action listeners;

            public void AddListener(Action call) => listeners += call;
            public void Invoke() => listeners?.Invoke();
        }
    }
}
