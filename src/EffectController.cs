using UnityEngine;

/// <summary>
/// Plays a one-shot effect made of the particle systems below it, where it stands.
/// </summary>
public class EffectController : MonoBehaviour {
    public void Play() {
        foreach (var particles in GetComponentsInChildren<ParticleSystem>()) {
            particles.Play();
        }
    }

    /// <summary>
    /// Tints every particle system before playing.
    /// </summary>
    public void Play(Color color) {
        foreach (var particles in GetComponentsInChildren<ParticleSystem>()) {
            var main = particles.main;
            main.startColor = color;
        }

        Play();
    }
}
