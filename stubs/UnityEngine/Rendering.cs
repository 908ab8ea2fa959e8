// Stand-in for Unity's renderers, sorting layers, Gizmos, particles, audio (values kept, nothing drawn/heard); not Unity's code.
using System.Collections.Generic;

namespace UnityEngine;

public class Sprite : Object { }

public class Renderer : Component
{
    public bool enabled = true;
    public int sortingLayerID;
    public int sortingOrder;
}

public class SpriteRenderer : Renderer
{
    public Sprite sprite;
    public Color color = Color.white;
    public bool flipX;
}

public class MeshRenderer : Renderer { }

// Layers from EngineHost.SetSortingLayers in drawing order; "Default" has id 0 and value 0.
public struct SortingLayer
{
    static List<string> Names => EngineHost.S.layers;
    static int Id(string name) { int h = 17; foreach (var c in name) h = h * 31 + c; return name == "Default" ? 0 : h & 0x7fffffff; }
    public static int NameToID(string name) => Names.Contains(name) ? Id(name) : 0;
    public static int GetLayerValueFromID(int id) => Names.Exists(n => Id(n) == id) ? Names.FindIndex(n => Id(n) == id) - Names.IndexOf("Default") : 0;
}

public static class Gizmos
{
    public static Color color = Color.white;
    public static void DrawLine(Vector3 from, Vector3 to) { }
    public static void DrawSphere(Vector3 center, float radius) { }
    public static void DrawWireCube(Vector3 center, Vector3 size) { }
    public static void DrawCube(Vector3 center, Vector3 size) { }
}

public class ParticleSystem : Component
{
    Color start = Color.white;
    public bool isPlaying { get; private set; }
    public void Play(bool withChildren = true) => isPlaying = true;
    public void Stop(bool withChildren = true) => isPlaying = false;
    public MainModule main => new MainModule { ps = this };

    public struct MainModule
    {
        internal ParticleSystem ps;
        public Color startColor { get => ps.start; set => ps.start = value; } // Unity's is a MinMaxGradient
    }
}

public class AudioClip : Object { }

public class AudioSource : Behaviour
{
    public AudioClip clip;
    public float volume = 1;
    public bool loop;
    public bool isPlaying { get; private set; }
    public void Play() => isPlaying = clip != null;
    public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }
    public void Stop() => isPlaying = false;
}
