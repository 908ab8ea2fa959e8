using UnityEngine;

/// <summary>
/// Plays the pet's animations on the Animator under it.
/// </summary>
public class DoumiAnimationManager : MonoBehaviour
{
    private DoumiAnimation? current;

    private Animator Animator => GetComponentInChildren<Animator>(true);

    /// <summary>
    /// The animation already playing goes on unless overrideAnimation restarts it.
    /// </summary>
    public void PlayAnimation(DoumiAnimation anim, bool overrideAnimation = false)
    {
        if (current == anim && !overrideAnimation)
        {
            return;
        }

        current = anim;
        Animator.Play(anim.ToString(), 0, 0f);
    }

    public void PlayWalking()
    {
        PlayAnimation(DoumiAnimation.Walk);
    }

    public void SetAnimatorController(RuntimeAnimatorController rac)
    {
        Animator.runtimeAnimatorController = rac;
        current = null;
    }
}
