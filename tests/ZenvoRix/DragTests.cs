/*
 * Drives DPDrag3D and DPDrag2D with the mouse and checks where the dragged object ends up and
 * which drag events fire. Scene3D builds a camera, a board collider, a wide fallback plane and a
 * draggable cube in front. It records start, drag and end into events, folding repeated drag
 * frames into one entry. DragTo presses on the object for one frame, then holds the mouse at a
 * target for a number of frames. A test can then check where the object settles or, with one
 * frame, how far it moved.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using ZenvoRix;

namespace Tests.ZenvoRix
{
    public class DragTests
    {
        /// <summary>
        /// Shared by the handlers that Scene3D attaches; Scene3D clears it, so only the latest
        /// scene's events remain.
        /// </summary>
        readonly List<string> events = new List<string>();

        // Camera at z -10 looking +z; a 2x2x2 board at the origin on a plane 40 wide; a draggable cube before it.
        DPDrag3D Scene3D()
        {
            EngineHost.Reset();
            EngineHost.IsEditor = true;
            events.Clear();
            Build.MainCamera(new Vector3(0, 0, -10));
            var board = Build.With<BoxCollider>("board", Vector3.zero);
            board.size = new Vector3(2, 2, 2);
            var plane = Build.With<DPPlane>("plane", Vector3.zero);
            plane.width = 40;
            var cube = Build.With<BoxCollider>("cube", new Vector3(0, 0, -1.5f)).gameObject;
            cube.AddComponent<DPRaycastReceiver>();
            var drag = cube.AddComponent<DPDrag3D>();
            // With dragOnPlane and a 12-unit ray, a pointer off the board lands on the 40-wide
            // plane; the board list is private and set by reflection.
            var area = new DPDragAreaController3D { fallbackPlane = plane, dragOnPlane = true, rayDistance = 12 };
            Build.Set(area, "colliders", new List<Collider> { board });
            Build.Set(drag, "dragAreaController", area);
            drag.OnDragStart += d => events.Add("start");
            // Repeated drag callbacks add one entry, so a drag reads as start, drag, end; start
            // always comes first, so the list is never empty here.
            drag.OnDragging += d => { if (events[events.Count - 1] != "drag") events.Add("drag"); };
            drag.OnDragEnd += d => events.Add("end");
            return drag;
        }

        /// <summary>
        /// Compares whole vectors by distance, so the tolerance bounds the total error rather than
        /// each axis.
        /// </summary>
        static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f) =>
            Assert.True((expected - actual).magnitude < tolerance, expected + " != " + actual);

        // Mouse down on the drag, then held at the target for the given frames.
        static void DragTo(Component drag, Vector3 target, int frames = 120)
        {
            // One frame pressed over the object's own position starts the touch on it before the
            // mouse moves to the target.
            Build.Mouse(drag.transform.position, true);
            EngineHost.Step();
            Build.Mouse(target, true);
            EngineHost.Run(frames);
        }

        [Fact]
        public void MoveTransformFollowsTheMouseOverTheBoardThenOntoThePlaneOffIt()
        {
            var drag = Scene3D();
            // Over the board the cube settles on the board's front face at z -1; at x 15 the ray
            // misses the board and lands on the plane at z 0.
            DragTo(drag, new Vector3(0.5f, 0.5f, -1));
            Near(new Vector3(0.5f, 0.5f, -1), drag.transform.position);
            Build.Mouse(new Vector3(15, 0, 0), true);
            EngineHost.Run(120);
            Near(new Vector3(15, 0, 0), drag.transform.position);
            Build.Mouse(new Vector3(15, 0, 0), false);
            EngineHost.Run(2);
            Assert.Equal(new[] { "start", "drag", "end" }, events);
        }

        [Fact]
        public void MovePhysicsMovesTheRigidbodyWithoutGravityAndRestoresGravityOnRelease()
        {
            var drag = Scene3D();
            var body = drag.gameObject.AddComponent<Rigidbody>();
            // One frame runs after the Rigidbody is added and the mode switched, before the press.
            drag.Settings.dragModeType = DPDragModeType.MovePhysics;
            EngineHost.Step();
            DragTo(drag, new Vector3(0.5f, 0, -1));
            // Gravity is off while held; the looser 0.05 tolerance allows for the body's movement.
            Assert.False(body.useGravity);
            Near(new Vector3(0.5f, 0, -1), drag.transform.position, 0.05f);
            Build.Mouse(Vector3.zero, false);
            EngineHost.Run(2);
            Assert.True(body.useGravity);
        }

        [Fact]
        public void APhysicsModeWithoutRigidbodyKeepsThePreviousMode()
        {
            var drag = Scene3D();
            EngineHost.Step();
            drag.Settings.dragModeType = DPDragModeType.RotatePhysics;
            EngineHost.Step();
            // Even with RotatePhysics last set, SetMode to a physics mode without a Rigidbody
            // leaves MoveTransform, and the drag then moves the transform.
            drag.SetMode(DPDragModeType.MovePhysics);
            Assert.Equal(DPDragModeType.MoveTransform, drag.Settings.dragModeType);
            DragTo(drag, new Vector3(0.5f, 0, -1));
            Near(new Vector3(0.5f, 0, -1), drag.transform.position);
        }

        [Theory]
        [InlineData(true, 1.5f)]
        [InlineData(false, 3.5f)]
        public void Drag2DTakesTheClosestListedColliderOrTheFirstListed(bool preferClosest, float expectedX)
        {
            EngineHost.Reset();
            EngineHost.IsEditor = true;
            Build.MainCamera(new Vector3(0, 0, -10));
            // Both colliders keep the default size 1, so near's face toward the sprite is at x 1.5
            // and far's at x 3.5. preferClosest picks near; otherwise the first listed, far, wins.
            var near = Build.With<BoxCollider2D>("near", new Vector3(2, 0, 0));
            var far = Build.With<BoxCollider2D>("far", new Vector3(4, 0, 0));
            // The 2D ray runs from the camera's axis along +x, through the sprite, near, then far.
            var sprite = Build.With<BoxCollider2D>("sprite", new Vector3(1, 0, 0));
            sprite.size = new Vector2(0.5f, 0.5f);
            sprite.gameObject.AddComponent<DPRaycastReceiver>();
            var drag = sprite.gameObject.AddComponent<DPDrag2D>();
            var area = new DPDragAreaController2D { preferClosest = preferClosest };
            Build.Set(area, "dragColliders", new List<Collider2D> { far, near });
            Build.Set(drag, "dragAreaController", area);
            DragTo(drag, drag.transform.position);
            Near(new Vector3(expectedX, 0, 0), drag.transform.position);
        }

        // Against a plane facing the camera, a 2D body turned 30 degrees aligns back to 0, and one the pointer sweeps a quarter turn around follows to 90.
        [Theory]
        [InlineData(DPDragModeType.MovePhysics, 30f, 0f)]
        [InlineData(DPDragModeType.RotatePhysics, 0f, 90f)]
        public void PhysicsModesTurnA2DBodyInDegreesPerSecond(DPDragModeType mode, float start, float expected)
        {
            EngineHost.Reset();
            EngineHost.IsEditor = true;
            Build.MainCamera(new Vector3(0, 0, -10));
            var plane = Build.With<DPPlane>("plane", Vector3.zero);
            // Turned 180 degrees about y so the plane faces the camera.
            plane.transform.rotation = Quaternion.Euler(0, 180, 0);
            var sprite = Build.With<BoxCollider2D>("sprite", new Vector3(1, 0, 0));
            sprite.size = new Vector2(0.5f, 0.5f);
            sprite.transform.rotation = Quaternion.Euler(0, 0, start);
            sprite.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0;
            sprite.gameObject.AddComponent<DPRaycastReceiver>();
            var drag = sprite.gameObject.AddComponent<DPDrag2D>();
            var area = new DPDragAreaController2D { dragOnPlane = true, fallbackPlane = plane };
            Build.Set(area, "dragColliders", new List<Collider2D>());
            Build.Set(drag, "dragAreaController", area);
            drag.Settings.dragModeType = mode;
            drag.Settings.alignWithSurfaceNormals = true;
            drag.Settings.rotationSpeed = 1;
            EngineHost.Step();
            // The pointer moves right of the body and then above it, sweeping its direction about
            // the body from +x to +y.
            foreach (var x in new[] { 1.2f, 1.5f })
            {
                Build.Mouse(new Vector3(x, 0, 0), true);
                EngineHost.Run(5);
            }
            Build.Mouse(new Vector3(1, 0.5f, 0), true);
            EngineHost.Run(30);
            // Precision 0 rounds both sides to whole degrees, so the angle must end within half a
            // degree of 0 or 90.
            Assert.Equal(expected, Math.Abs(Mathf.DeltaAngle(0, sprite.transform.eulerAngles.z)), 0);
        }

        // The cube rests on the board's face; one frame towards x 0.6 moves it a sixth of the gap.
        float OneFrame(Action<DPDrag3D> setup, out DPDrag3D drag)
        {
            // The cube starts on the board's face at z -1. One frame toward x 0.6 moves it to 0.1,
            // a sixth of the gap. A setup that blocks the drag leaves it at 0.
            drag = Scene3D();
            drag.transform.position = new Vector3(0, 0, -1);
            setup(drag);
            EngineHost.Step();
            DragTo(drag, new Vector3(0.6f, 0, -1), 1);
            return drag.transform.position.x;
        }

        [Fact]
        public void ItRegistersOnceFollowsTheSettingsModeAndUnregistersWhenDisabled()
        {
            // Toggling enabled twice before the first frame still gives the single-frame step of
            // 0.1.
            Assert.Equal(0.1f, OneFrame(d => { d.enabled = false; d.enabled = true; d.enabled = false; d.enabled = true; }, out var drag), 3);
            // In Idle mode the object stays put; switching back to MoveTransform resumes the
            // movement.
            drag.Settings.dragModeType = DPDragModeType.Idle;
            EngineHost.Step();
            float x = drag.transform.position.x;
            EngineHost.Run(10);
            Assert.Equal(x, drag.transform.position.x);
            drag.Settings.dragModeType = DPDragModeType.MoveTransform;
            EngineHost.Run(10);
            Assert.True(drag.transform.position.x > x);
            // Disabling mid-drag stops the movement and makes end the last event.
            drag.enabled = false;
            x = drag.transform.position.x;
            EngineHost.Run(10);
            Assert.Equal(x, drag.transform.position.x);
            Assert.Equal("end", events[events.Count - 1]);
        }

        [Fact]
        public void ItStartsPastStartDistanceThresholdAndWithoutAutoStartStopOnlyByHand()
        {
            // A threshold of 200 keeps the first frame still with no events; moving the mouse to x
            // 4 passes it and starts.
            Assert.Equal(0f, OneFrame(d => d.Settings.startDistanceThreshold = 200, out _));
            Assert.Empty(events);
            Build.Mouse(new Vector3(4, 0, -1), true);
            EngineHost.Step();
            Assert.Equal("start", events[0]);

            // With autoStartStop off, a press does nothing until StartDragging, and releasing the
            // button fires no end; only StopDragging does.
            Assert.Equal(0f, OneFrame(d => d.Settings.autoStartStop = false, out var drag));
            drag.StartDragging();
            EngineHost.Step();
            Assert.Equal(0.1f, drag.transform.position.x, 3);
            Build.Mouse(Vector3.zero, false);
            EngineHost.Step();
            Assert.Equal(new[] { "start", "drag" }, events);
            drag.StopDragging();
            Assert.Equal("end", events[2]);
        }

        [Fact]
        public void ListedRaycastReceiversReplaceTheOwnReceiver()
        {
            DPRaycastReceiver handle = null;
            // The listed handle replaces the cube's own receiver: pressing the cube gives 0 and no
            // events, while pressing the handle starts the drag.
            Assert.Equal(0f, OneFrame(d => d.Settings.raycastReceivers = new[] { handle = Build.With<BoxCollider>("handle", new Vector3(-3, 0, -1)).gameObject.AddComponent<DPRaycastReceiver>() }, out _));
            Build.Mouse(handle.transform.position, false);
            EngineHost.Step();
            DragTo(handle, handle.transform.position, 1);
            Assert.Equal(new[] { "start", "drag" }, events);
        }

        [Fact]
        public void TheRayKeepsTheInitialScreenOffsetAndPutsTheCustomPivotOnTheHit()
        {
            var drag = Scene3D();
            // The press is 0.3 units right of the cube's centre, and the cube must keep that same
            // screen offset from the pointer, within half a pixel.
            drag.Settings.keepInitialTouchScreenOffset = true;
            Build.Mouse(new Vector3(0.3f, 0, -1.5f), true);
            EngineHost.Step();
            Vector2 offset = Build.OnScreen(drag.transform.position) - (Vector2)EngineHost.MousePosition;
            Build.Mouse(new Vector3(0.5f, 0.5f, -1), true);
            EngineHost.Run(120);
            Near(offset, Build.OnScreen(drag.transform.position) - (Vector2)EngineHost.MousePosition, 0.5f);

            drag = Scene3D();
            // The pivot half a unit up, not the object's origin, must land on the hit point.
            drag.Settings.customPivot.enabled = true;
            drag.Settings.customPivot.pivot = new Vector3(0, 0.5f, 0);
            DragTo(drag, new Vector3(0.5f, 0, -1));
            Near(new Vector3(0.5f, 0, -1), drag.transform.TransformPoint(drag.Settings.customPivot.pivot));
        }
    }
}
