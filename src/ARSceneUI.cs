using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The AR scene's hints: "scan the room", "place the object" with its name, and the count of
/// feature points found so far (hidden for a negative count).
/// </summary>
public class ARSceneUI : MonoBehaviour {
    [SerializeField] private GameObject scanningInstructions;
    [SerializeField] private GameObject placementInstructions;
    [SerializeField] private Text placementNameText;
    [SerializeField] private Text scanningPointsText;

    public void ToggleARScanningInstructions(bool show) {
        scanningInstructions.SetActive(show);
    }

    public void ToggleARPlacementInstructions(bool show, string placementName) {
        placementInstructions.SetActive(show);
        placementNameText.text = placementName;
    }

    public void UpdateScanningPoints(int points) {
        scanningPointsText.gameObject.SetActive(points >= 0);
        scanningPointsText.text = points >= 0 ? points.ToString() : string.Empty;
    }
}
