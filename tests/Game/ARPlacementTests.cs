/*
 * Checks ARPlacementManager's flow from scanning to a confirmed placement in the simulated AR
 * scene. Build creates the scan and place hints, the name and point-count texts, and the marker
 * with its SVG icon, and wires them into the manager's private fields before Initialize. Place
 * starts placing "Ball" and records both callbacks: found gets the marker position while a plane
 * is hit, selected and selectedId the confirmed position and plane id. Tap sends a Began touch
 * through DPInput between frames.
 */
using SVGImporter;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.XR.iOS;
using Xunit;
using ZenvoRix;

namespace Tests.Game {
    public class ARPlacementTests {
        private ARScene scene;
        private ARPlacementManager placement;
        private GameObject marker, scanHint, placeHint;
        private Text nameText, pointsText;
        /// <summary>
        /// These are nullable so a test can tell a callback that never fired from one that reported
        /// a position.
        /// </summary>
        private Vector3? found, selected;
        private string selectedId;

        // The placement part of the AR scene: marker, its icon, the hints UI and touch input.
        private void Build() {
            scene = new ARScene();
            var ui = new GameObject("AR UI").AddComponent<ARSceneUI>();
            ARScene.Set(ui, "scanningInstructions", scanHint = new GameObject("Scan"));
            ARScene.Set(ui, "placementInstructions", placeHint = new GameObject("Place"));
            ARScene.Set(ui, "placementNameText", nameText = new GameObject("Name").AddComponent<Text>());
            ARScene.Set(ui, "scanningPointsText", pointsText = new GameObject("Points").AddComponent<Text>());
            marker = new GameObject("Marker");
            placement = new GameObject("Placement").AddComponent<ARPlacementManager>();
            ARScene.Set(placement, "placementTransform", marker.transform);
            ARScene.Set(placement, "placementIcon", marker.AddComponent<SVGRenderer>());
            ARScene.Set(placement, "arSessionManager", scene.Session);
            ARScene.Set(placement, "arUI", ui);
            placement.Initialize();
        }

        private void Place(bool quick) {
            placement.PlaceObject(new SVGAsset(), "Ball", true, quick,
                (pos, id) => found = pos, (pos, id) => { selected = pos; selectedId = id; });
        }

        // A touch as DPInput hands it on, between frames.
        private static void Tap(bool overUI = false) {
            // overUI is passed through unchanged, so a test can send a touch over UI, which the
            // manager must ignore.
            DPInput.Instance.HandleFakeTouch(new DPTouch(0, TouchPhase.Began, Vector2.one, Vector2.zero, 0f, overUI));
        }

        [Fact]
        public void ScanningShowsTheMarkerOnceAPlaneIsHitAndATapConfirms() {
            EngineHost.Reset();
            Build();
            Place(quick: true);
            // A frame with 12 feature points but no plane keeps the scan hint up with the count
            // shown and the marker hidden.
            ARKitDevice.SendFrame(points: 12);
            EngineHost.Step();
            Assert.True(scanHint.activeSelf);
            Assert.Equal("12", pointsText.text);
            Assert.False(marker.activeSelf);

            // ARScene's camera sees the floor at z = 1.5 at the screen centre, so a plane there
            // puts the marker at that z and reports it through found.
            scene.AddPlane("floor", new Vector3(0, 0, 1.5f));
            EngineHost.Step();
            Assert.False(scanHint.activeSelf);
            Assert.True(placeHint.activeSelf);
            Assert.Equal("Ball", nameText.text);
            Assert.True(marker.activeSelf);
            Assert.Equal(1.5f, marker.transform.position.z, 3);
            Assert.Equal(found, marker.transform.position);
            Assert.Null(selected);

            // The tap confirms the last found position on "floor", then hides the marker, the
            // place hint and the points text.
            Tap();
            Assert.Equal(found, selected);
            Assert.Equal("floor", selectedId);
            Assert.False(marker.activeSelf || placeHint.activeSelf || pointsText.gameObject.activeSelf);
        }

        [Fact]
        public void QuickPlacementOverAPlaneSelectsAtOnce() {
            EngineHost.Reset();
            Build();
            // With a plane already under the screen centre, quick placement selects during
            // PlaceObject itself, before any frame. The marker is hidden after the next frame.
            scene.AddPlane("floor", new Vector3(0, 0, 1.5f));
            Place(quick: true);
            Assert.Equal(1.5f, selected.Value.z, 3);
            Assert.Equal(found, selected);
            EngineHost.Step();
            Assert.False(marker.activeSelf);
        }

        [Fact]
        public void TapsOverUIOrWithoutHitAreIgnoredAndCancelClearsTheHit() {
            EngineHost.Reset();
            Build();
            Place(quick: false);
            EngineHost.Step();
            // This tap comes before any plane exists, so there is no hit to confirm.
            Tap();
            scene.AddPlane("floor", new Vector3(0, 0, 1.5f));
            EngineHost.Step();
            // Even with a hit, a tap over UI selects nothing.
            Tap(overUI: true);
            Assert.Null(selected);

            // After the cancel, a new placement has no hit until a frame runs, so the immediate
            // tap selects nothing, showing the old hit was cleared.
            placement.CancelPlacement();
            Assert.False(marker.activeSelf);
            Place(quick: false);
            Tap();
            Assert.Null(selected);
        }
    }
}
