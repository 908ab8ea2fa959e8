using UnityEngine;
using Zenject;

/// <summary>
/// The pet. Its managers sit on it or on its children; its level and mood come from the save data.
/// </summary>
public class Doumi : MonoBehaviour
{
    [Inject] private SaveDataManager sdManager;

    public DoumiAnimationManager AnimationManager => GetComponentInChildren<DoumiAnimationManager>(true);

    public DoumiVisualManager VisualManager => GetComponentInChildren<DoumiVisualManager>(true);

    public DoumiAnimojiManager AnimojiManager => GetComponentInChildren<DoumiAnimojiManager>(true);

    /// <summary>
    /// Set by whatever excites the pet (play, celebrations); it walks fastest then.
    /// </summary>
    public bool IsExcited { get; set; }

    public PetData PetData => sdManager.GetSaveData().PetData;
}
