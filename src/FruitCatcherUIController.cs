using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The minigame's on-screen counters: life and score, each in its text.
/// </summary>
public class FruitCatcherUIController : MonoBehaviour
{
	public Text lifeText;
	public Text scoreText;

	public void SetLife(int life)
	{
		lifeText.text = life.ToString();
	}

	public void SetScore(int score)
	{
		scoreText.text = score.ToString();
	}
}
