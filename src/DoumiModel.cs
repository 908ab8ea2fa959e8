using UnityEngine;

/// <summary>
/// The pet's model for one evolution stage, with its attach points.
/// </summary>
public class DoumiModel : MonoBehaviour
{
    public Transform HeadTopPoint;
    public GameObject ShadowBlob;
    public Transform HatAttachPoint;
    public EvolutionType EvolutionType;

    public DoumiHeadController DoumiHeadController => GetComponentInChildren<DoumiHeadController>(true);
}
