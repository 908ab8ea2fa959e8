/*
 * Drives the player character in the fruit-catching minigame. Initialize takes the character from
 * the container, swaps its animator, hides its hat, subscribes to drag events, and then calls
 * ResetPlayer to parent it under PlayerRoot at the default spot. The drag callbacks only turn the
 * model to face its direction of motion, while MoveDoumi shifts PlayerRoot sideways within the
 * drag plane's width. Initialize must run before any drag or reset, because those use the cached
 * character, and OnDestroy restores the hat's saved visibility.
 */
using UnityEngine;
using Zenject;
using DG.Tweening;
using ZenvoRix;
using UnityEngine.UI;

public class FruitPlayerController : MonoBehaviour
{
	[SerializeField] private DPDrag3D dpDrag3D;
	[SerializeField] private Transform PlayerRoot;
	[SerializeField] private Transform defaultDoumiPos;
	[SerializeField] private RuntimeAnimatorController RAC;

	[SerializeField] private Transform bucketTransform;
	[SerializeField] private EffectController fxGetPoint;
	[SerializeField] private EffectController fxGetLife;
	[SerializeField] private EffectController fxBomb;

	[Inject] private DoumiContainer doumiContainer;
	[Inject] private InvokeHelper invokeHelper;
	[Inject] private MainUI mainUI;

	private Doumi doumi;
	private bool doumiShadowPreviousToggle;
	private bool doumiHatPreviousToggle;

	private float bucketOffsetY = -0.05f;

	/// <summary>
	/// Position sampled at the previous drag callback; the next callback compares against it to
	/// tell leftward from rightward motion.
	/// </summary>
	private Vector3 lastDragPos = Vector3.zero;

	#region Drag Logic
	private void OnDragStart(DPDrag drag)
	{
		lastDragPos = doumi.transform.position;
	}

	private void OnDragEnd(DPDrag drag)
	{
		// Returns the model to the same 180-degree facing that ResetPlayer sets.
		doumi.transform.localEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
	}

	private void OnDragging(DPDrag drag)
	{
		// Moving left since the last sample gives 225 degrees; otherwise, including no movement,
		// it gives 135. Either way the model turns 45 degrees from its 180-degree rest facing.
		if (doumi.transform.position.x < lastDragPos.x)
			doumi.transform.localEulerAngles = new Vector3(0.0f, 225.0f, 0.0f);
		else
			doumi.transform.localEulerAngles = new Vector3(0.0f, 135.0f, 0.0f);

		lastDragPos = doumi.transform.position;
	}

	private void ListenDrag(bool bEnable)
	{
		if (bEnable)
		{
			dpDrag3D.OnDragStart += OnDragStart;
			dpDrag3D.OnDragEnd += OnDragEnd;
			dpDrag3D.OnDragging += OnDragging;
		}
		else
		{
			dpDrag3D.OnDragStart -= OnDragStart;
			dpDrag3D.OnDragEnd -= OnDragEnd;
			dpDrag3D.OnDragging -= OnDragging;
		}
	}

	public void ToggleDrag(bool bToggle)
	{
		dpDrag3D.enabled = bToggle;
	}

	public void MoveDoumi(Vector3 offset)
	{
		// Example: a plane centred at x = 0 with width 4 gives limits of -2 and 2, so a root at
		// 1.5 moved by 1 stops at 2. Y and Z are set to zero on every call.
		var x = PlayerRoot.position.x + offset.x;
		var width = FruitCatcherController.Instance.dragPlane.width;
		var minX = FruitCatcherController.Instance.dragPlane.transform.position.x + (-width / 2);
		var maxX = FruitCatcherController.Instance.dragPlane.transform.position.x + (width / 2);

		x = Mathf.Clamp(x, minX, maxX);

		PlayerRoot.position = new Vector3(x, 0.0f, 0.0f);
	}
	#endregion

	private void OnSceneLoaderLoadProcessComplete()
	{
		mainUI.ToggleMainUI(false);
	}

	public void Initialize()
	{
		SceneLoader.OnLoadProcessComplete += OnSceneLoaderLoadProcessComplete;

		var doumi = doumiContainer.GetDoumi();
		this.doumi = doumi;
		doumi.AnimationManager.SetAnimatorController(RAC);
		doumi.AnimojiManager.HideAnimoji();

		// The bucket is placed on the head's top point after 0.1 seconds rather than at once,
		// using the doumi captured by the lambda.
		invokeHelper.Invoke(() =>
		{
			this.bucketTransform.position = doumi.VisualManager.DoumiModel.HeadTopPoint.position + new Vector3(0.0f, bucketOffsetY, 0.0f);
		}, 0.1f);

		doumiShadowPreviousToggle = doumi.VisualManager.DoumiModel.ShadowBlob.activeInHierarchy;
		// The hat's visibility is read before the hat is hidden, so OnDestroy can restore it.
		doumiHatPreviousToggle = this.doumi.VisualManager.DoumiModel.HatAttachPoint.gameObject.activeInHierarchy;

		this.doumi.VisualManager.DoumiModel.HatAttachPoint.gameObject.SetActive(false);

		ListenDrag(true);
		ResetPlayer();
	}

	private void OnDestroy()
	{
		SceneLoader.OnLoadProcessComplete -= OnSceneLoaderLoadProcessComplete;
		this.doumi.VisualManager.DoumiModel.HatAttachPoint.gameObject.SetActive(doumiHatPreviousToggle);
		ClearTweens();
	}

	public void ClearTweens()
	{
	}

	public void ResetPlayer()
	{
		ClearTweens();
		doumi.AnimationManager.PlayAnimation(DoumiAnimation.Idle, true);
		// Rotation is set more than once; the later localRotation wins, leaving the model at 180
		// degrees about Y relative to PlayerRoot, at half scale.
		doumi.transform.forward = -Vector3.forward;
		doumi.transform.SetParent(PlayerRoot);
		doumi.transform.localPosition = Vector3.zero;
		doumi.transform.localRotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
		doumi.transform.localScale = 0.5f * new Vector3(1.0f, 1.0f, 1.0f);

		// The root is moved, not the model, so the model stays at local zero under it.
		PlayerRoot.position = defaultDoumiPos.position;
	}

	public void PlayEffectGetPoint()
	{
		fxGetPoint.Play();
	}

	public void PlayEffectGetLife()
	{
		fxGetLife.Play();
	}

	public void PlayEffectfxBomb()
	{
		fxBomb.Play();
	}
}
