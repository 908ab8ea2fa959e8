using UnityEngine;

/// <summary>
/// The minigame's on-screen counters; it keeps the values it was last told to show.
/// </summary>
public class FruitCatcherUIController : MonoBehaviour
{
	public int Life { get; private set; }

	public void SetLife(int life)
	{
		Life = life;
	}
}
