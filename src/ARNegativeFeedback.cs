/*
 * Shows an SVG marker at a world point, turned toward the AR camera, and fades its alpha from 1 to
 * 0 over 0.5 s. A new call kills the running fade, so the marker restarts at full opacity.
 */
using DG.Tweening;
using UnityEngine;

public class ARNegativeFeedback : MonoBehaviour {
    [SerializeField] private SVGImporter.SVGRenderer svg;
    [SerializeField] private ARSessionManager arSessionManager;
    private Tween fadeTween;
    private float smoothAlpha;

    public void ShowFeedback(Vector3 worldPos) {
        KillTween();
        svg.color = Color.white;
        transform.position = worldPos;
        transform.LookAt(arSessionManager.Camera.transform);
        smoothAlpha = 1f;
        fadeTween = DOTween.To(() => smoothAlpha, x => smoothAlpha = x, 0f, 0.5f)
            .SetEase(Ease.InCirc)
            .OnUpdate(() => svg.color = new Color(1f, 1f, 1f, smoothAlpha))
            .OnComplete(() => fadeTween = null);
    }

    public void ShowFeedback(Vector2 screenPos) {
        // The screen point is projected 1 unit in front of the camera.
        var worldPos = arSessionManager.Camera.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, 1f));
        ShowFeedback(worldPos);
    }

    private void OnDestroy() {
        KillTween();
    }

    private void KillTween() {
        if (fadeTween != null) {
            fadeTween.Kill();
        }
    }
}
