// Stand-in for Zenject's IInitializable (Zenject); not Zenject's code.
namespace Zenject
{
    /// <summary>Initialize runs once the context has installed and injected everything.</summary>
    public interface IInitializable
    {
        void Initialize();
    }
}
