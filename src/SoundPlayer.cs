using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays a scene's sound clips by id; every clip played is kept in PlayedClips.
/// </summary>
public class SoundPlayer : MonoBehaviour
{
	public List<string> PlayedClips { get; } = new List<string>();

	public void Play(string clipId)
	{
		PlayedClips.Add(clipId);
	}
}
