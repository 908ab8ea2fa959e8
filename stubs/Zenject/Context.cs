// Stand-in for Zenject's ProjectContext and SceneContext (Zenject); not Zenject's code.
using UnityEngine;

namespace Zenject
{
    /// <summary>
    /// On Awake: runs the installers on its own object, then injects every loaded MonoBehaviour.
    /// On Start: calls Initialize on each bound IInitializable.
    /// </summary>
    public abstract class Context : MonoBehaviour
    {
        public DiContainer Container { get; private set; }

        protected virtual void Awake()
        {
            Container = new DiContainer(transform);
            foreach (var installer in GetComponents<MonoInstaller>())
            {
                installer.Container = Container;
                installer.InstallBindings();
            }
            foreach (var behaviour in FindObjectsOfType<MonoBehaviour>())
            {
                Container.Inject(behaviour);
            }
        }

        protected void Start()
        {
            foreach (var initializable in Container.ResolveAll<IInitializable>())
            {
                initializable.Initialize();
            }
        }
    }

    /// <summary>The game-wide context: it survives scene loads.</summary>
    public class ProjectContext : Context
    {
        protected override void Awake()
        {
            DontDestroyOnLoad(gameObject);
            base.Awake();
        }
    }

    public class SceneContext : Context
    {
    }
}
