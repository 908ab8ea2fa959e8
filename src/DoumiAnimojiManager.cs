using UnityEngine;

/// <summary>
/// Shows the pet's mood in an emoji bubble above it.
/// </summary>
public class DoumiAnimojiManager : MonoBehaviour
{
    public GameObject Bubble;

    /// <summary>
    /// A pet with no bubble has nothing to hide.
    /// </summary>
    public void HideAnimoji()
    {
        if (Bubble != null)
        {
            Bubble.SetActive(false);
        }
    }
}
