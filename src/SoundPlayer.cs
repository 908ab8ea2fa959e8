using UnityEngine;

/// <summary>
/// Plays a scene's sound clips, looked up by name, through its AudioSource.
/// </summary>
public class SoundPlayer : MonoBehaviour
{
	public AudioSource audioSource;
	public AudioClip[] clips;

	public void Play(string clipId)
	{
		var clip = System.Array.Find(clips, c => c.name == clipId);
		if (clip == null)
		{
			Debug.LogWarning("SoundPlayer: no clip named " + clipId);
			return;
		}

		audioSource.PlayOneShot(clip);
	}
}
