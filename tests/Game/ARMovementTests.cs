/*
 * Drives ARMovementManager through a simulated ARKit scene to check how the pet walks, jumps and
 * reacts to taps that are refused. Build wires the pet, the negative-feedback sign and the tap
 * effect into the private fields a scene file would set, starts the pet on a 4 x 4 floor and runs
 * one second of frames. Walk then sends a tap through WalkToPoint and sets done when the
 * completion callback fires. Tests advance time with EngineHost.RunSeconds or RunUntil and compare
 * positions with Near.
 */
using SVGImporter;
using UnityEngine;
using UnityEngine.XR.iOS;
using Xunit;

namespace Tests.Game {
    public class ARMovementTests {
        /// <summary>
        /// Every tap in these tests is passed as a hit on an existing plane within its extent.
        /// </summary>
        private const ARHitTestResultType Extent = ARHitTestResultType.ARHitTestResultTypeExistingPlaneUsingExtent;
        private ARScene scene;
        private ARMovementManager mover;
        private ARPlaneObject floor;
        private SVGRenderer sign;
        private EffectController tapEffect;
        /// <summary>
        /// Set by the completion callback in Walk; Walk clears it first so each tap is judged on
        /// its own.
        /// </summary>
        private bool done;

        // The pet with its movement on a 4 x 4 floor around the origin, a second after start.
        private Transform Build(Transform parent = null) {
            scene = new ARScene();
            floor = scene.AddPlane("floor", Vector3.zero, 4f);
            var pet = new GameObject("Doumi");
            pet.transform.SetParent(parent, false);
            var feedback = new GameObject("No").AddComponent<ARNegativeFeedback>();
            ARScene.Set(feedback, "svg", sign = feedback.gameObject.AddComponent<SVGRenderer>());
            ARScene.Set(feedback, "arSessionManager", scene.Session);
            mover = pet.AddComponent<ARMovementManager>();
            ARScene.Set(mover, "arSessionManager", scene.Session);
            ARScene.Set(mover, "tapEffectPos", tapEffect = new GameObject("Tap FX").AddComponent<EffectController>());
            ARScene.Set(mover, "negativeFeedback", feedback);
            pet.AddComponent<Animator>();
            pet.AddComponent<DoumiAnimationManager>();
            // Set returns the Doumi it configured, so the pet gets its save-data manager in the
            // same expression that hands it to Initialize.
            mover.Initialize(ARScene.Set(pet.AddComponent<Doumi>(), "sdManager", new SaveDataManager()));
            mover.SetStartPlane(floor);
            mover.ToggleCanWalk(true);
            // One second of frames lets the pet's start-up run before any tap is sent.
            EngineHost.RunSeconds(1f);
            return pet.transform;
        }

        /// <summary>
        /// Clears done, then taps pos on the plane named anchorId; done turns true only when the
        /// manager reports completion.
        /// </summary>
        private void Walk(Vector3 pos, string anchorId = "floor") {
            done = false;
            mover.WalkToPoint(Extent, pos, anchorId, true, () => done = true);
        }

        /// <summary>
        /// Allows 0.01 units of drift, and prints both vectors when they differ.
        /// </summary>
        private static void Near(Vector3 expected, Vector3 actual) {
            Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
        }

        [Fact]
        public void WalkToPointWalksThePetThereAndCallsBack() {
            EngineHost.Reset();
            var pet = Build();
            Walk(new Vector3(1, 0, 0));
            // The tap effect moves to the target immediately, before any frame runs.
            Assert.Equal(new Vector3(1, 0, 0), tapEffect.transform.position);
            EngineHost.RunSeconds(1f);
            // One second into a 1-unit path the pet is partway along at ground level and not
            // jumping, so it walks rather than teleports.
            Assert.InRange(pet.position.x, 0.1f, 0.9f);
            Assert.False(done || mover.IsJumping);
            // RunUntil gives up after 600 frames; Assert.True fails if done has not turned true by
            // then.
            Assert.True(EngineHost.RunUntil(() => done, 600));
            Near(new Vector3(1, 0, 0), pet.position);
        }

        [Fact]
        public void ATapUnderHalfASecondAfterTheLastCompletesAtOnceAndMovesNothing() {
            EngineHost.Reset();
            var pet = Build();
            Walk(new Vector3(1, 0, 0));
            EngineHost.RunSeconds(0.3f);
            // This tap comes 0.3 s after the first, so it completes at once without moving
            // anything, and after six more seconds the pet is still at the first target.
            Walk(new Vector3(-1, 0, 0));
            Assert.True(done);
            EngineHost.RunSeconds(6f);
            Near(new Vector3(1, 0, 0), pet.position);
        }

        [Fact]
        public void AFarTargetIsReachedWithOneJump() {
            EngineHost.Reset();
            var pet = Build();
            // The target is about 2.12 units away (the square root of 1.5² + 1.5²). The pet covers
            // it in one jump that is airborne at 0.5 s and has landed by 1.1 s.
            Walk(new Vector3(1.5f, 0, 1.5f));
            EngineHost.RunSeconds(0.5f);
            Assert.True(mover.IsJumping);
            Assert.True(pet.position.y > 0.2f);
            EngineHost.RunSeconds(0.6f);
            Assert.True(done);
            Assert.False(mover.IsJumping);
            Near(new Vector3(1.5f, 0, 1.5f), pet.position);
        }

        [Fact]
        public void AHigherPlaneIsReachedByWalkJumpWalk() {
            EngineHost.Reset();
            var pet = Build();
            // The table is 0.5 up and 1.2 along x. The pet walks to x = 0.6, jumps and lands on
            // the table at x = 0.8, then walks on to 1.2; done stays false until that last walk
            // ends.
            var table = scene.AddPlane("table", new Vector3(1.2f, 0.5f, 0));
            Walk(new Vector3(1.2f, 0.5f, 0), "table");
            Assert.True(EngineHost.RunUntil(() => mover.IsJumping, 600));
            Near(new Vector3(0.6f, 0, 0), pet.position);
            Assert.True(EngineHost.RunUntil(() => mover.CurrentPlane == table, 120));
            Assert.False(mover.IsJumping || done);
            Near(new Vector3(0.8f, 0.5f, 0), pet.position);
            Assert.True(EngineHost.RunUntil(() => done, 600));
            Near(new Vector3(1.2f, 0.5f, 0), pet.position);
        }

        [Fact]
        public void ATapOffEveryHorizontalPlaneShowsThePlanesHintAndAFadingSign() {
            EngineHost.Reset();
            var pet = Build();
            // No plane has the id "wall", so the tap is refused: the floor's hint child (child 0
            // from ARScene) turns on, and the sign appears at the tap. The sign fades from alpha 1
            // to 0 within about 0.55 s, and the pet stays at the origin.
            Walk(new Vector3(5, 0, 5), "wall");
            Assert.True(floor.transform.GetChild(0).gameObject.activeSelf);
            Assert.Equal(new Vector3(5, 0, 5), sign.transform.position);
            Assert.Equal(1f, sign.color.a);
            EngineHost.RunSeconds(0.25f);
            Assert.InRange(sign.color.a, 0.1f, 0.99f);
            EngineHost.RunSeconds(0.3f);
            Assert.Equal(0f, sign.color.a);
            Near(Vector3.zero, pet.position);
        }

        [Fact]
        public void ThePetFollowsItsPlaneUnlessSyncedAbove() {
            EngineHost.Reset();
            var pet = Build();
            // Moving the floor anchor carries the pet by the same offset, while moving an
            // unrelated plane leaves it where it is.
            ARKitDevice.UpdateAnchor(ARKitDevice.Plane("floor", new Vector3(0, 0.2f, 0.1f), 4, 4));
            Near(new Vector3(0, 0.2f, 0.1f), pet.position);
            ARKitDevice.AddAnchor(ARKitDevice.Plane("other", Vector3.one, 1, 1));
            ARKitDevice.UpdateAnchor(ARKitDevice.Plane("other", Vector3.up, 1, 1));
            Near(new Vector3(0, 0.2f, 0.1f), pet.position);

            // A fresh host and scene are needed because Build creates new planes and a new pet.
            EngineHost.Reset();
            // Under an ARPlaneUpdateSyncer parent, the floor update no longer moves the pet.
            pet = Build(new GameObject("Synced").AddComponent<ARPlaneUpdateSyncer>().transform);
            ARKitDevice.UpdateAnchor(ARKitDevice.Plane("floor", Vector3.up, 4, 4));
            Near(Vector3.zero, pet.position);
        }

        [Fact]
        public void LookingAtTheCameraMidJumpStillLetsThePetWalk() {
            EngineHost.Reset();
            var pet = Build();
            Walk(new Vector3(1.9f, 0, 1.9f));
            EngineHost.RunSeconds(0.3f);
            // LookAtCamera is called 0.3 s into a jump; a walk sent afterwards must still run to
            // completion rather than completing at once.
            mover.LookAtCamera();
            EngineHost.RunSeconds(1f);
            Walk(new Vector3(0, 0, -1));
            Assert.False(done);
            Assert.True(EngineHost.RunUntil(() => done, 600));
            Near(new Vector3(0, 0, -1), pet.position);
        }
    }
}
