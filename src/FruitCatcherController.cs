using UnityEngine;

/// <summary>
/// Runs the fruit minigame it owns: on Start it sets up the player, restarts the spawner and
/// plays until the lives run out.
/// </summary>
public class FruitCatcherController : MonoBehaviour
{
	public enum eGameState
	{
		Ready,
		Play,
		GameOver
	}

	public static FruitCatcherController Instance { get; private set; }

	public DPPlane dragPlane;
	public FruitCatcherUIController uiController;
	public SoundPlayer SceneSoundPlayer;

	public FruitPlayerController playerController;
	public FruitSpawer fruitSpawer;
	[SerializeField] private int startLife = 3;

	private eGameState gameState = eGameState.Ready;

	public int CurrentLife { get; set; }

	public eGameState GetState()
	{
		return gameState;
	}

	private void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
		playerController.Initialize();

		CurrentLife = startLife;
		uiController.SetLife(CurrentLife);

		fruitSpawer.ResetFruitsStatus();
		fruitSpawer.SetElapseTime(0.0f);
		fruitSpawer.SpawFruits();

		gameState = eGameState.Play;
	}

	private void Update()
	{
		// The last life lost ends the round: no more fruits and no more dragging.
		if (gameState == eGameState.Play && CurrentLife <= 0)
		{
			gameState = eGameState.GameOver;
			fruitSpawer.StopSpaw();
			playerController.ToggleDrag(false);
		}
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}
}
