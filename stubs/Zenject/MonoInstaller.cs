// Stand-in for Zenject's MonoInstaller (Zenject); not Zenject's code.
using UnityEngine;

namespace Zenject
{
    /// <summary>Sits on a context's object; the context calls InstallBindings with its container.</summary>
    public abstract class MonoInstaller : MonoBehaviour
    {
        public DiContainer Container { get; internal set; }

        public abstract void InstallBindings();
    }
}
