/*
 * Gives the pet model found under this object, inactive ones included.
 */
using UnityEngine;

public class DoumiVisualManager : MonoBehaviour
{
    public DoumiModel DoumiModel => GetComponentInChildren<DoumiModel>(true);
}
