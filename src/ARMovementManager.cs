/*
 * Moves the character's transform between detected AR planes with DOTween tweens, walking when the
 * target is close on a known plane and jumping when it is far or the height differs. A tap handled
 * by the public WalkToPoint is turned into a walk, a jump, or a walk-jump-walk chain across
 * planes, each step's completion callback starting the next. The steps share isJumping,
 * currentPlane and the stored OnPathCompleted, which OnDoumiArrived fires at the end. Initialize
 * must run before any movement call, since it supplies the character and subscribes to plane
 * updates.
 */
using DG.Tweening;
using UnityEngine;

public class ARMovementManager : MonoBehaviour {
    /// <summary>
    /// Speeds in world units per second, chosen in GetWalkingTime: happy when the character is
    /// excited, normal when its pet data is happy, sad otherwise.
    /// </summary>
    private const float moveSpeedHappy = 0.35f;
    private const float moveSpeedNormal = 0.3f;
    private const float moveSpeedSad = 0.25f;

    public bool IsJumping => isJumping;
    public ARPlaneObject CurrentPlane => currentPlane;
    public static ARMovementManager Current { get; private set; }

    [SerializeField] private ARSessionManager arSessionManager;
    [SerializeField] private EffectController tapEffectPos;
    [SerializeField] private ARNegativeFeedback negativeFeedback;

    private bool canWalk;
    private bool isJumping;
    private Tween currentWalk;
    /// <summary>
    /// Replaced on every public WalkToPoint call, so a new tap takes over the callback of an
    /// unfinished path.
    /// </summary>
    private System.Action OnPathCompleted;
    private Doumi doumi;
    private ARPlaneObject currentPlane;
    /// <summary>
    /// Set only when a tap passes the walk and jump checks, so rejected taps do not restart the 0.5
    /// s window.
    /// </summary>
    private float lastTapTime;

    private void Awake() {
        Current = this;
    }

    private void OnDestroy() {
        arSessionManager.PlaneManager.OnPlaneUpdated -= OnPlaneUpdated;
        Current = null;
    }

    public void Initialize(Doumi doumi) {
        this.doumi = doumi;
        arSessionManager.PlaneManager.OnPlaneUpdated += OnPlaneUpdated;
    }

    /// <summary>
    /// Keeps the character on its plane when ARKit refines that plane's position, unless an
    /// ARPlaneUpdateSyncer is found on this object or a parent.
    /// </summary>
    private void OnPlaneUpdated(ARPlaneObject plane) {
        if (plane == currentPlane &&
            gameObject.GetComponentInParent<ARPlaneUpdateSyncer>() == null) {
            transform.position += plane.UpdatePositionDelta;
        }
    }

    public void SetStartPlane(ARPlaneObject plane) {
        currentPlane = plane;
    }

    /// <summary>
    /// DOKill does not run OnComplete by default, so a path in progress ends without calling
    /// OnPathCompleted.
    /// </summary>
    public void ToggleCanWalk(bool canWalk) {
        this.canWalk = canWalk;
        isJumping = false;
        transform.DOKill();
        doumi.AnimationManager.PlayAnimation(DoumiAnimation.Idle);
    }

    public void ToggleLookAtCamera(bool look) {
        if (look) {
            doumi.VisualManager.DoumiModel.DoumiHeadController.LookAt(arSessionManager.Camera.transform, false);
        }
        else {
            doumi.VisualManager.DoumiModel.DoumiHeadController.StopLookingAt();
        }
    }

    /// <summary>
    /// Y is flattened to the character's height so it only turns about the vertical axis.
    /// </summary>
    public void LookAtCamera(TweenCallback onComplete = null) {
        isJumping = false;
        transform.DOKill();
        var pos = arSessionManager.Camera.transform.position;
        pos.y = transform.position.y;
        transform.DOLookAt(pos, 0.5f).OnComplete(onComplete);
    }

    public void LookAt(Vector3 lookAt, TweenCallback onComplete) {
        transform.DOKill();
        lookAt.y = transform.position.y;
        transform.DOLookAt(lookAt, 0.5f).OnComplete(onComplete);
    }

    public void WalkToPoint(UnityEngine.XR.iOS.ARHitTestResultType type, Vector3 pos, string anchorId,
        bool showEffect, System.Action onPathComplete) {
        // Stored before the checks so that even a rejected tap still reports completion to the
        // caller.
        OnPathCompleted = onPathComplete;
        if (!canWalk || isJumping) {
            if (OnPathCompleted != null) {
                OnPathCompleted();
            }

            return;
        }

        // Taps closer than 0.5 s to the last accepted one finish at once without moving.
        if (Time.time - lastTapTime < 0.5f) {
            if (OnPathCompleted != null) {
                OnPathCompleted();
            }

            return;
        }

        lastTapTime = Time.time;

        var plane = arSessionManager.PlaneManager.GetPlane(anchorId);
        if (plane != null && plane.Anchor.alignment == UnityEngine.XR.iOS.ARPlaneAnchorAlignment.ARPlaneAnchorAlignmentHorizontal) {
            if (showEffect) {
                tapEffectPos.transform.position = pos;
                tapEffectPos.Play();
            }

            var distance = Vector3.Distance(transform.position, pos);
            // && binds tighter than ||, so it jumps when farther than 2 units, or when a plane is
            // unknown and the height differs by more than 0.1; e.g. 1.5 units away with no current
            // plane and 0.3 higher gives a jump.
            if (distance > 2f || (currentPlane == null || plane == null) &&
                Mathf.Abs(transform.position.y - pos.y) > 0.1f) {
                JumpToPoint(pos, () => OnDoumiArrived(plane));
                return;
            }

            if (currentPlane == null || currentPlane == plane || plane == null) {
                WalkToPoint(pos, () => OnDoumiArrived(plane));
            }
            else {
                var walkingTarget = transform.position;
                var targetPointToJump = pos;
                // Going up: the jump lands on the target plane's point nearest the character, and
                // the walk stops below it at the current height, 0.1 units short, while the
                // landing is pushed 0.1 units further in.
                if (transform.position.y < pos.y) {
                    targetPointToJump = plane.ClosestPointOnPlane(transform.position);
                    walkingTarget = new Vector3(targetPointToJump.x, transform.position.y,
                        targetPointToJump.z);
                    var direction = walkingTarget - transform.position;
                    walkingTarget -= direction.normalized / 10;
                    targetPointToJump += direction.normalized / 10;
                }
                else {
                    // Going down: walk to the current plane's point nearest the tap, then drop to
                    // the same x/z at the tap's height, with the same 0.1-unit offsets.
                    walkingTarget = currentPlane.ClosestPointOnPlane(pos);
                    targetPointToJump = new Vector3(walkingTarget.x, pos.y, walkingTarget.z);
                    var direction = walkingTarget - transform.position;
                    walkingTarget -= direction.normalized / 10;
                    targetPointToJump += direction.normalized / 10;
                }

                // Walk, jump, switch currentPlane, then walk to the tap; each step starts in the
                // previous tween's OnComplete.
                WalkToPoint(walkingTarget,
                    () => {
                        JumpToPoint(targetPointToJump,
                            () => {
                                OnJumpedToPlane(plane);
                                WalkToPoint(pos, () => OnDoumiArrived(plane));
                            });
                    });
            }
        }
        else if (showEffect) {
            // Taps off a horizontal known plane only hint the planes and show a marker at the tap.
            arSessionManager.PlaneManager.ShowPlanesHint();
            negativeFeedback.ShowFeedback(pos);
        }
    }

    private void WalkToPoint(Vector3 point, TweenCallback OnComplete) {
        transform.DOKill();
        doumi.AnimationManager.PlayWalking();
        var time = GetWalkingTime(point);
        // Only planes of type ARPlaneObjectPost15 supply a path; other planes get a straight move.
        var oldPlane = currentPlane as ARPlaneObjectPost15;
		
        if (oldPlane) {
            var path = oldPlane.GetPath(transform.position, point);
            // An empty or null path falls back to a single point so DOPath still gets a target.
            if (path == null || path.Length == 0) {
                path = new[] {point};
            }

            // Linear ease keeps speed constant, and the duration comes from the summed path length
            // rather than the straight distance.
            currentWalk = transform
                .DOPath(path, GetWalkingTime(path), PathType.CatmullRom, PathMode.Full3D, 20)
                .SetEase(Ease.Linear)
                .OnComplete(OnComplete)
                .OnUpdate(DoLookWhileWalking);
        }
        else {
            transform.DOLookAt(point, 0.5f);
            transform.DOMove(point, time).OnComplete(OnComplete);
        }
    }

    private void DoLookWhileWalking() {
        if (currentWalk == null) {
            return;
        }

        var completed = currentWalk.ElapsedPercentage();
        // It faces the point 15% further along the path; past 84% it stops turning and keeps its
        // last heading.
        if (completed < 0.84f) {
            var target = currentWalk.PathGetPoint(completed + 0.15f);
            target.y = transform.position.y;
            transform.LookAt(target);
        }
    }

    /// <summary>
    /// Distance over speed, clamped to 0.1–5 s; e.g. 1.2 units at 0.3 gives 4 s, and 3 units at
    /// 0.25 gives 12 s, clamped to 5.
    /// </summary>
    private float GetWalkingTime(Vector3 point) {
        var speed = doumi.IsExcited ? moveSpeedHappy :
            doumi.PetData.IsHappy ? moveSpeedNormal : moveSpeedSad;
        var distance = Vector3.Distance(transform.position, point);
        return Mathf.Clamp(distance / speed, 0.1f, 5f);
    }

    /// <summary>
    /// Sums the segments from the current position through each path point.
    /// </summary>
    private float GetWalkingTime(Vector3[] path) {
        var speed = doumi.IsExcited ? moveSpeedHappy :
            doumi.PetData.IsHappy ? moveSpeedNormal : moveSpeedSad;

        float distance = 0;
        Vector3 previousPoint = transform.position;
        for (var i = 0; i < path.Length; i++) {
            distance += Vector3.Distance(previousPoint, path[i]);
            previousPoint = path[i];
        }

        return Mathf.Clamp(distance / speed, 0.1f, 5f);
    }

    private void JumpToPoint(Vector3 point, TweenCallback OnComplete) {
        isJumping = true;
        transform.DOKill();
        var jumpsUp = transform.position.y < point.y;
        // Up jumps reach 0.5 units high, down jumps 0.3; each is one hop lasting 1 s.
        var jumpPower = !jumpsUp ? moveSpeedNormal : 0.5f;
        doumi.AnimationManager.PlayAnimation(DoumiAnimation.Jump, overrideAnimation: true);
        transform.DOJump(point, jumpPower, 1, 1f).OnComplete(OnComplete);
    }

    private void OnJumpedToPlane(ARPlaneObject plane) {
        isJumping = false;
        currentPlane = plane;
    }

    /// <summary>
    /// Final step of every accepted path; resets the jump flag, records the plane and fires the
    /// stored callback.
    /// </summary>
    private void OnDoumiArrived(ARPlaneObject plane) {
        isJumping = false;
        currentPlane = plane;
        doumi.AnimationManager.PlayAnimation(DoumiAnimation.Idle);
        transform.DOKill();
        if (OnPathCompleted != null) {
            OnPathCompleted();
        }
    }
}
