// Stand-in for Zenject's [Inject] attribute (Zenject); not Zenject's code.
using System;

namespace Zenject
{
    /// <summary>Marks a field the container fills, private ones too.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class InjectAttribute : Attribute
    {
    }
}
