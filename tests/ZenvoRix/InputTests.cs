/*
 * Checks DPInput's touch events in scenes with a main camera at z -10. The tests cover what a
 * touch-down reports about UI and the receiver hit, how overlapping receivers are ranked, and how
 * the double-touch simulator's mirrored touch arrives in the editor. Scene attaches handlers that
 * collect touch-down events and a text log of down, touching and up. Touch sends each finger in
 * the Began phase at a world point's screen position and runs one frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using ZenvoRix;

namespace Tests.ZenvoRix
{
    /// <summary>
    /// Gives fixed sorting answers that a test can change between touches, for receivers without a
    /// renderer.
    /// </summary>
    public class SortingProxy : MonoBehaviour, IDPRaycastReceiverSortingProxy
    {
        public int layer, order;
        public int GetSortingLayerValue() => layer;
        public int GetOrderInLayer() => order;
    }

    public class InputTests
    {
        /// <summary>
        /// Filled by the handlers that Scene attaches, in event order.
        /// </summary>
        readonly List<DPTouch> down = new List<DPTouch>();
        readonly List<string> log = new List<string>();

        void Scene(bool editor)
        {
            EngineHost.Reset();
            EngineHost.IsEditor = editor;
            Build.MainCamera(new Vector3(0, 0, -10));
            DPInput.Instance.OnTouchDown += t => { down.Add(t); log.Add("down " + t.fingerId + " " + t.touchPosition); };
            DPInput.Instance.OnTouching += t => log.Add("touching " + t.fingerId);
            DPInput.Instance.OnTouchUp += t => log.Add("up " + t.fingerId);
        }

        static void Touch(params (int id, Vector3 world)[] touches)
        {
            var list = new List<Touch>();
            foreach (var t in touches) list.Add(new Touch { fingerId = t.id, phase = TouchPhase.Began, position = Build.OnScreen(t.world) });
            EngineHost.SetTouches(list.ToArray());
            EngineHost.Step();
        }

        static DPRaycastReceiver Receiver<T>(string name, Vector3 position) where T : Component =>
            Build.With<T>(name, position).gameObject.AddComponent<DPRaycastReceiver>();

        [Fact]
        public void OnTouchDownCarriesIsOverUIAndTheReceiverHit()
        {
            Scene(false);
            new GameObject("EventSystem").AddComponent<EventSystem>();
            var panel = new GameObject("panel").AddComponent<RectTransform>();
            // Centred at (480, 540) with size 960x1080, the panel spans screen x 0 to 960. The
            // touch at world x -3 is expected to be over it, and the cube at x 3 not.
            panel.position = new Vector3(480, 540, 0);
            panel.sizeDelta = new Vector2(960, 1080);
            panel.gameObject.AddComponent<Image>();
            var cube = Receiver<BoxCollider>("cube", new Vector3(3, 0, 0));
            Touch((4, cube.transform.position), (7, new Vector3(-3, 0, 0)));
            Assert.Same(cube, down[0].raycastReceiver);
            Assert.False(down[0].isOverUI);
            Assert.Null(down[1].raycastReceiver);
            Assert.True(down[1].isOverUI);
        }

        [Fact]
        public void ReceiversRankBySortingLayerThenOrderInLayerThenDistance()
        {
            Scene(false);
            var a = Receiver<BoxCollider2D>("a", new Vector3(3, 3, 0));
            var b = Receiver<BoxCollider2D>("b", new Vector3(3, 3, 0));
            // a and b overlap at the same point: first b's higher layer wins, then with b's layer
            // back at 0, a's order 5 wins.
            a.gameObject.AddComponent<SortingProxy>().order = 5;
            var pb = b.gameObject.AddComponent<SortingProxy>();
            pb.layer = 1;
            // far at (-2.6, 0, 3) lies on the camera's ray through near at (-2, 0, 0), so distance
            // alone decides, and near is hit.
            Receiver<BoxCollider>("far", new Vector3(-2.6f, 0, 3));
            var near = Receiver<BoxCollider>("near", new Vector3(-2, 0, 0));
            Touch((1, a.transform.position), (2, near.transform.position));
            pb.layer = 0;
            Touch((3, a.transform.position));
            Assert.Equal(new[] { b, near, a }, down.ConvertAll(t => t.raycastReceiver));
        }

        [Fact]
        public void TheSimulatorsMirroredTouchReachesDPInputInTheEditor()
        {
            Scene(true);
            new GameObject("simulator").AddComponent<DPDoubleTouchSimulator>();
            // With Alt held and no button down, nothing is reported. Pressing at (120, 90) adds
            // fake finger -2, mirrored about the start point (100, 100) to (80, 110).
            EngineHost.MousePosition = new Vector2(100, 100);
            EngineHost.SetKey(KeyCode.LeftAlt, true);
            EngineHost.Run(2);
            Assert.Empty(log);
            EngineHost.MousePosition = new Vector2(120, 90);
            EngineHost.SetMouseButton(0, true);
            EngineHost.Step();
            Assert.Equal(new[] { "down -1 (120.0, 90.0)", "down -2 (80.0, 110.0)" }, log);
            Assert.Equal(new Vector2(80, 110), down.Find(t => t.isFake).startPosition);
            // Releasing Alt with the button still down lifts the fake finger.
            EngineHost.SetKey(KeyCode.LeftAlt, false);
            EngineHost.Step();
            Assert.Contains("up -2", log);
        }
    }
}
