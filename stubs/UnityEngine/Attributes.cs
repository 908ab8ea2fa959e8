// Stand-in for Unity's inspector attributes (UnityEngine); not Unity's code.
using System;

namespace UnityEngine;

public sealed class SerializeField : Attribute { }
/// <summary>
/// Unlike Unity's attributes, these keep no tooltip, min or max.
/// </summary>
public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
public sealed class CreateAssetMenuAttribute : Attribute
{
    public string fileName { get; set; }
    public string menuName { get; set; }
}
