/*
 * Build makes each object with new GameObject and AddComponent, then wires the references: public
 * fields are assigned directly, private serialized ones through Set by reflection. Child puts a
 * new object under a parent at a local offset, and Effect and Fruit build on it. The returned
 * instance keeps the objects a caller drives and inspects. The SceneContext goes in last, after
 * everything else is built.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using ZenvoRix;

/// <summary>
/// The fruit-catcher scene, built in code with what its scene file would hold: camera, main UI,
/// the pet, the drag plane, PlayerRoot (dragged, with the bucket and its catch effects), spawner with
/// its fruit prefabs, recycler, the minigame controller with its sound clips and counter texts, and a
/// SceneContext running the game's installer.
/// </summary>
public class FruitCatcherScene
{
	public FruitCatcherController Controller;
	public FruitSpawer Spawner;
	public Doumi Pet;
	public Transform PlayerRoot;
	public Transform Bucket;
	/// <summary>
	/// Point, life and bomb effects in that order; indices 0 to 2 are what the player's fxGetPoint,
	/// fxGetLife and fxBomb receive below.
	/// </summary>
	public EffectController[] CatchEffects;
	public Camera Camera;

	public static FruitCatcherScene Build()
	{
		var scene = new FruitCatcherScene();
		// The MainCamera tag is what Camera.main looks up.
		var camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.transform.position = new Vector3(1.0f, 2.0f, -8.0f);
		scene.Camera = camera.AddComponent<Camera>();
		new GameObject("MainUI").AddComponent<MainUI>();
		new GameObject("ProgressWindow").AddComponent<ProgressWindow>();

		var pet = new GameObject("Doumi");
		scene.Pet = pet.AddComponent<Doumi>();
		pet.AddComponent<Animator>();
		pet.AddComponent<DoumiAnimationManager>();
		pet.AddComponent<DoumiAnimojiManager>();
		var model = Child("Model", pet.transform, Vector3.zero).AddComponent<DoumiModel>();
		pet.AddComponent<DoumiVisualManager>();
		model.HeadTopPoint = Child("HeadTop", model.transform, new Vector3(0.0f, 1.2f, 0.0f)).transform;
		model.ShadowBlob = Child("Shadow", model.transform, Vector3.zero);
		model.HatAttachPoint = Child("Hat", model.transform, new Vector3(0.0f, 1.2f, 0.0f)).transform;

		var dragPlane = new GameObject("DragPlane").AddComponent<DPPlane>();
		dragPlane.transform.position = new Vector3(1.0f, 0.0f, 0.0f);
		dragPlane.width = 6.0f;
		dragPlane.height = 0.0f;

		// PlayerRoot is what the finger drags, along the drag plane; the pet and the bucket ride on it.
		scene.PlayerRoot = new GameObject("PlayerRoot").transform;
		// With the default unit size, raising the box by 0.5 makes it span 0 to 1 above the root
		// instead of −0.5 to 0.5.
		scene.PlayerRoot.gameObject.AddComponent<BoxCollider>().center = new Vector3(0.0f, 0.5f, 0.0f);
		scene.PlayerRoot.gameObject.AddComponent<DPRaycastReceiver>();
		var drag = scene.PlayerRoot.gameObject.AddComponent<DPDrag3D>();
		var dragArea = new DPDragAreaController3D { fallbackPlane = dragPlane, dragOnPlane = true };
		Set(dragArea, "colliders", new List<Collider>());
		Set(drag, "dragAreaController", dragArea);
		scene.Bucket = Child("Bucket", scene.PlayerRoot, Vector3.zero).transform;
		var bucketArea = scene.Bucket.gameObject.AddComponent<BoxCollider>();
		// The bucket sits at the root's origin, and its trigger box reaches 0.4 to each side and
		// 0.15 up and down.
		bucketArea.size = new Vector3(0.8f, 0.3f, 0.8f);
		bucketArea.isTrigger = true;
		scene.CatchEffects = new[] { Effect("FxGetPoint", scene.Bucket), Effect("FxGetLife", scene.Bucket), Effect("FxBomb", scene.Bucket) };

		var player = new GameObject("FruitPlayer").AddComponent<FruitPlayerController>();
		Set(player, "dpDrag3D", drag);
		Set(player, "PlayerRoot", scene.PlayerRoot);
		Set(player, "defaultDoumiPos", dragPlane.transform);
		Set(player, "RAC", new RuntimeAnimatorController());
		Set(player, "bucketTransform", scene.Bucket);
		Set(player, "fxGetPoint", scene.CatchEffects[0]);
		Set(player, "fxGetLife", scene.CatchEffects[1]);
		Set(player, "fxBomb", scene.CatchEffects[2]);

		var prefabs = new GameObject("Prefabs");
		// While inactive, the templates neither fall under their Rigidbody nor show up in
		// FindGameObjectsWithTag, which returns active objects only.
		prefabs.SetActive(false);
		scene.Spawner = new GameObject("FruitSpawer").AddComponent<FruitSpawer>();
		scene.Spawner.transform.position = new Vector3(1.0f, 6.0f, 0.0f);
		var spawnArea = scene.Spawner.gameObject.AddComponent<BoxCollider>();
		// Centred on the spawner, the box spans x = 1 ± 3 (−2 to 4) and y = 5.75 to 6.25.
		spawnArea.size = new Vector3(6.0f, 0.5f, 1.0f);
		spawnArea.isTrigger = true;
		scene.Spawner.spawCollider = spawnArea;
		scene.Spawner.fruitPrefabs = new[]
		{
			Fruit("Apple", FruitType.Apple, 0.5f, 10, 0, prefabs.transform),
			Fruit("Banana", FruitType.Banana, 1.0f, 0, 1, prefabs.transform),
			Fruit("Bomb", FruitType.Bomb, 1.5f, 0, -1, prefabs.transform)
		};

		var recycler = new GameObject("FruitRecycler").AddComponent<FruitRecycler>();
		recycler.transform.position = new Vector3(1.0f, -1.5f, 0.0f);
		var recycleArea = recycler.gameObject.AddComponent<BoxCollider>();
		// Spanning x −9 to 11 and y −2 to −1, the box lies under the whole spawn band, so a fruit
		// dropping straight down from x −2..4 passes through it.
		recycleArea.size = new Vector3(20.0f, 1.0f, 4.0f);
		recycleArea.isTrigger = true;
		// A null parent leaves the break effect at the scene root, at the world origin.
		recycler.effectController = Effect("BreakFX", null);

		scene.Controller = new GameObject("FruitCatcher").AddComponent<FruitCatcherController>();
		scene.Controller.dragPlane = dragPlane;
		var ui = new GameObject("FruitUI").AddComponent<FruitCatcherUIController>();
		ui.lifeText = Child("LifeText", ui.transform, Vector3.zero).AddComponent<Text>();
		ui.scoreText = Child("ScoreText", ui.transform, Vector3.zero).AddComponent<Text>();
		scene.Controller.uiController = ui;
		var sound = scene.Controller.gameObject.AddComponent<SoundPlayer>();
		sound.audioSource = scene.Controller.gameObject.AddComponent<AudioSource>();
		// This is the only clip, and its name is what the played-clip list reports.
		sound.clips = new[] { new AudioClip { name = "MG2_DropFruit" } };
		scene.Controller.SceneSoundPlayer = sound;
		scene.Controller.playerController = player;
		scene.Controller.fruitSpawer = scene.Spawner;
		// Unity sends trigger callbacks to scripts on the collider's own object, so the listener
		// goes on the bucket beside its trigger box.
		scene.Controller.bucketListener = scene.Bucket.gameObject.AddComponent<ColliderEventListener>();

		var context = new GameObject("SceneContext");
		context.AddComponent<GameInstaller>();
		context.AddComponent<SceneContext>();
		return scene;
	}

	private static GameObject Child(string name, Transform parent, Vector3 localPosition)
	{
		var child = new GameObject(name);
		// SetParent keeps the world position, so the local offset is set after parenting to make
		// it relative to the parent; a null parent puts the object at the root.
		child.transform.SetParent(parent);
		child.transform.localPosition = localPosition;
		return child;
	}

	// A one-shot effect: its particles play where it stands.
	private static EffectController Effect(string name, Transform parent)
	{
		var effect = Child(name, parent, Vector3.zero).AddComponent<EffectController>();
		Child("Particles", effect.transform, Vector3.zero).AddComponent<ParticleSystem>();
		return effect;
	}

	// A fruit prefab falls with gravity, one every 2 s after its first delay; caught, it gives its
	// points and life.
	private static FruitProperty Fruit(string name, FruitType type, float delay, int points, int life, Transform prefabs)
	{
		var fruit = Child(name, prefabs, Vector3.zero);
		fruit.tag = "MinigameFruit";
		fruit.AddComponent<SphereCollider>();
		fruit.AddComponent<Rigidbody>();
		var property = fruit.AddComponent<FruitProperty>();
		property.type = type;
		property.delay = delay;
		property.points = points;
		property.life = life;
		// A curve with one key is constant, so it evaluates to 2 at any time.
		property.freqCurve = new AnimationCurve(new Keyframe(0.0f, 2.0f));
		property.fxBreakColor = Color.red;
		return property;
	}

	// Private serialized fields, as the scene file fills them.
	private static void Set(object target, string field, object value)
	{
		// GetField with NonPublic finds only fields declared on the runtime type itself, not
		// private ones of a base class; a missing or public field gives null, and SetValue then
		// throws NullReferenceException.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}
}
