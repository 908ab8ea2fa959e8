// Stand-in for Unity's renderers, sorting layers, Gizmos, particles (values kept, nothing drawn); not Unity's code.
using System.Collections.Generic;

namespace UnityEngine;

public class Renderer : Component
{
    public int sortingLayerID;
    public int sortingOrder;
}

public class SpriteRenderer : Renderer { }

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
}

public class ParticleSystem : Component
{
    Color start = Color.white;
    public bool isPlaying { get; private set; }
    public void Play() => isPlaying = true;
    public MainModule main => new MainModule { ps = this };

    public struct MainModule
    {
        internal ParticleSystem ps;
        public Color startColor { get => ps.start; set => ps.start = value; } // Unity's is a MinMaxGradient
    }
}
