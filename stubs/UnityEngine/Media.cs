// Stand-in for the Unity engine: animation, sound and art. Not Unity: there is no renderer and no speaker,
// so what would play is printed, and art is a named placeholder.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
    }

    public class Animation : Behaviour
    {
        public void Play(string animation) => Console.WriteLine($"{gameObject.name} plays {animation}");
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine($"{gameObject.name} sounds {clip.name}");
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }
}
