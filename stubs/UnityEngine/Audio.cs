// Stand-in for Unity's AudioSource and AudioClip: nothing sounds, a source records the clips it played; not Unity's code.
using System.Collections.Generic;

namespace UnityEngine;

public class AudioClip : Object { }

public class AudioSource : Behaviour
{
    // The stand-in's record, not Unity's API.
    public List<AudioClip> PlayedClips { get; } = new List<AudioClip>();
    public void PlayOneShot(AudioClip clip) => PlayedClips.Add(clip);
}
