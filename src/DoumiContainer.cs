using UnityEngine;

/// <summary>
/// Hands out the one live pet, finding it again once the previous one is gone.
/// </summary>
public class DoumiContainer
{
    private Doumi doumi;

    public Doumi GetDoumi()
    {
        if (doumi == null)
        {
            doumi = Object.FindObjectOfType<Doumi>();
        }
        return doumi;
    }
}
