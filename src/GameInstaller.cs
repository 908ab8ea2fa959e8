using Zenject;

/// <summary>
/// Binds the game's services. MainUI and ProgressWindow come from the loaded objects; the
/// MonoBehaviour services get objects of their own under the context.
/// </summary>
public class GameInstaller : MonoInstaller
{
    public override void InstallBindings()
    {
        Container.Bind<MainUI>().FromComponentInHierarchy().AsSingle();
        Container.Bind<ProgressWindow>().FromComponentInHierarchy().AsSingle();
        Container.Bind<SaveDataManager>().AsSingle();
        Container.Bind<GeneralManager>().FromNewComponentOnNewGameObject().AsSingle();
        Container.Bind<ActivityManager>().AsSingle();
        Container.Bind<DoumiContainer>().AsSingle();
        Container.Bind<InvokeHelper>().FromNewComponentOnNewGameObject().AsSingle();
        Container.BindInterfacesAndSelfTo<LevelUpManager>().AsSingle();
    }
}
