/*
 * Provides ARScene, the shared AR fixture used by the movement and placement tests, and tests
 * ARPlaneManager's handling of plane anchors. ARScene resets the simulated ARKit device, sets the
 * 1.5 flag, and creates the tagged main camera and both plane prefabs. It wires these into the
 * plane and session managers with Set, then steps once and sends a normal tracking frame. AddPlane
 * adds an anchor through the device and returns whatever plane the manager made for that id. The
 * tests cover creation, updates, removal, prefab choice, tracking-state gating, random choice and
 * visual toggling.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.XR.iOS;
using Xunit;

namespace Tests.Game {
    // The AR session as the scene holds it: plane manager with both plane prefabs, the main (device) camera
    // 1.5 m up looking 45° down, so the screen centre sees the floor at z = 1.5.
    public class ARScene {
        public readonly ARSessionManager Session;
        public readonly ARPlaneManager Planes;

        public ARScene(bool arKit15 = true) {
            ARKitDevice.Reset();
            ARKitDevice.ARKit15Supported = arKit15;
            var cam = new GameObject("AR Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            cam.transform.position = new Vector3(0, 1.5f, 0);
            cam.transform.rotation = Quaternion.Euler(45, 0, 0);
            // The Post15 prefab carries an inactive Hint child, which the movement tests read back
            // as child 0 of a plane.
            var post15 = new GameObject("Plane Post15").AddComponent<ARPlaneObjectPost15>();
            var hint = new GameObject("Hint");
            hint.transform.SetParent(post15.transform, false);
            hint.SetActive(false);
            Set(post15, "hint", hint);
            var session = new GameObject("AR Session");
            Planes = Set(session.AddComponent<ARPlaneManager>(), "planePrefabPost15", post15);
            Set(Planes, "planePrefabPre15", new GameObject("Plane Pre15").AddComponent<ARPlaneObject>());
            // Set returns its target, so the session manager gets both its plane manager and its
            // camera in one nested expression.
            Session = Set(Set(session.AddComponent<ARSessionManager>(), "planeManager", Planes), "arCamera", cam);
            EngineHost.Step();
            ARKitDevice.SendFrame();
        }

        public ARPlaneObject AddPlane(string id, Vector3 pos, float size = 1f) {
            ARKitDevice.AddAnchor(ARKitDevice.Plane(id, pos, size, size));
            // Gives null when the manager made no plane for the anchor, as while tracking reports
            // excessive motion.
            return Planes.GetPlane(id);
        }

        // Sets a [SerializeField] as the scene file would.
        public static T Set<T>(T target, string field, object value) {
            var t = target.GetType();
            // The loop climbs BaseType because GetField with these flags does not return private
            // fields declared on a base class. An unknown name runs t to null, and the next
            // GetField call throws.
            FieldInfo f;
            while ((f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) == null) t = t.BaseType;
            f.SetValue(target, value);
            return target;
        }
    }

    public class ARPlaneTrackingTests {
        [Fact]
        public void AnchorsBecomePlanesThatFollowUpdatesAndGoOnRemoval() {
            EngineHost.Reset();
            var scene = new ARScene();
            ARPlaneObject updated = null, removed = null;
            scene.Planes.OnPlaneUpdated += p => updated = p;
            scene.Planes.OnPlaneRemoved += p => removed = p;

            var plane = scene.AddPlane("a", new Vector3(0, 0, 2));
            Assert.IsType<ARPlaneObjectPost15>(plane);
            Assert.Equal(new Vector3(0, 0, 2), plane.transform.position);
            // The anchor moves from (0,0,2) to (0,0.5,2) and grows to size 3, giving a delta of
            // (0,0.5,0). A point at z = 9 clamps to the plane's edge at 2 + 3/2 = 3.5.
            ARKitDevice.UpdateAnchor(ARKitDevice.Plane("a", new Vector3(0, 0.5f, 2), 3, 3));
            Assert.Same(plane, updated);
            Assert.Equal(new Vector3(0, 0.5f, 0), plane.UpdatePositionDelta);
            Assert.Equal(new Vector3(0, 0.5f, 3.5f), plane.ClosestPointOnPlane(new Vector3(0, 0, 9)));

            // Removal raises the event and drops the id at once, but the GameObject disappears
            // only after the next Step, since Unity defers Destroy to the end of the frame.
            ARKitDevice.RemoveAnchor("a");
            Assert.Same(plane, removed);
            Assert.Null(scene.Planes.GetPlane("a"));
            EngineHost.Step();
            // Unity's overloaded == is true for a destroyed object, which Assert.Null would not
            // detect.
            Assert.True(plane == null);
        }

        [Fact]
        public void TrackingStateAndARKitVersionDecideWhatIsCreated() {
            EngineHost.Reset();
            var scene = new ARScene(arKit15: false);
            // Without ARKit 1.5 the plain Pre15 prefab is used.
            Assert.IsNotType<ARPlaneObjectPost15>(scene.AddPlane("a", Vector3.zero));

            // While tracking reports excessive motion, neither a new anchor nor an update makes a
            // plane. After a normal frame, an update of the same anchor creates it.
            ARKitDevice.SendFrame(ARTrackingStateReason.ARTrackingStateReasonExcessiveMotion);
            Assert.Null(scene.AddPlane("b", Vector3.zero));
            ARKitDevice.UpdateAnchor(ARKitDevice.Plane("b", Vector3.one, 1, 1));
            Assert.Null(scene.Planes.GetPlane("b"));

            ARKitDevice.SendFrame();
            ARKitDevice.UpdateAnchor(ARKitDevice.Plane("b", Vector3.one, 1, 1));
            Assert.NotNull(scene.Planes.GetPlane("b"));
        }

        [Fact]
        public void GetRandomPlaneOnlyPicksPlanesWithinMaxDistance() {
            EngineHost.Reset();
            var scene = new ARScene();
            var near = scene.AddPlane("near", new Vector3(1, 0, 0));
            scene.AddPlane("far", new Vector3(5, 0, 0));
            // Only "near" lies within 2 units of the origin, so it is the single candidate. Seen
            // from x = 20 no plane qualifies and null comes back.
            Assert.Same(near, scene.Planes.GetRandomPlane(Vector3.zero, 2f));

            Assert.Null(scene.Planes.GetRandomPlane(new Vector3(20, 0, 0), 2f));
        }

        [Fact]
        public void VisualsToggleAndDestroyAllPlanesClearsWithoutRemovedEvents() {
            EngineHost.Reset();
            var scene = new ARScene();
            var a = scene.AddPlane("a", Vector3.zero);
            scene.Planes.TogglePlaneVisuals(false);
            Assert.False(a.gameObject.activeSelf);
            // A plane added while visuals are off starts hidden as well.
            Assert.False(scene.AddPlane("b", Vector3.one).gameObject.activeSelf);
            scene.Planes.TogglePlaneVisuals(true);
            Assert.True(a.gameObject.activeSelf);

            var removedEvents = 0;
            scene.Planes.OnPlaneRemoved += p => removedEvents++;
            // Planes destroyed this way are gone after one Step, and no OnPlaneRemoved event is
            // raised.
            scene.Planes.DestroyAllPlanes();
            EngineHost.Step();
            Assert.True(a == null);
            Assert.Null(scene.Planes.GetPlane("b"));
            Assert.Equal(0, removedEvents);
        }
    }
}
