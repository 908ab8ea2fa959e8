using UnityEngine;
using ZenvoRix;

/// <summary>
/// Runs the fruit minigame it owns: on Start it sets up the player, restarts the spawner and
/// plays until the lives run out. Fruits that enter the bucket are caught.
/// </summary>
public class FruitCatcherController : MonoBehaviour
{
	public enum eGameState
	{
		Ready,
		Play,
		GameOver
	}

	private const string FruitTag = "MinigameFruit";

	public static FruitCatcherController Instance { get; private set; }

	public DPPlane dragPlane;
	public FruitCatcherUIController uiController;
	public SoundPlayer SceneSoundPlayer;

	public FruitPlayerController playerController;
	public FruitSpawer fruitSpawer;
	public ColliderEventListener bucketListener;
	[SerializeField] private int startLife = 3;

	private eGameState gameState = eGameState.Ready;

	public int CurrentLife { get; set; }

	public int Score { get; private set; }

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
		uiController.SetScore(Score);
		bucketListener.OnTriggerEnterEvent += OnBucketTriggerEnter;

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

	/// <summary>
	/// A fruit caught during Play adds its points and life, plays one effect and is gone.
	/// </summary>
	private void OnBucketTriggerEnter(Collider other)
	{
		if (gameState != eGameState.Play || other.gameObject.tag != FruitTag)
		{
			return;
		}

		var property = other.gameObject.GetComponent<FruitProperty>();
		Score += property.points;
		CurrentLife += property.life;
		uiController.SetLife(CurrentLife);
		uiController.SetScore(Score);

		if (property.type == FruitType.Bomb)
		{
			playerController.PlayEffectfxBomb();
		}
		else if (property.life > 0)
		{
			playerController.PlayEffectGetLife();
		}
		else
		{
			playerController.PlayEffectGetPoint();
		}

		Destroy(other.gameObject);
	}

	private void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}
}
