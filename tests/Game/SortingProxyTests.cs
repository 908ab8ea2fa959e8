/*
 * Checks DPSortingProxyExample: it reports a sprite's sorting layer position and order in layer,
 * and a touch picks the receiver drawn on top over a nearer one.
 */
using UnityEngine;
using Xunit;
using ZenvoRix;

namespace Tests.Game
{
    public class SortingProxyTests
    {
        /// <summary>
        /// Builds a touchable sprite at depth z on the named layer; the private spriteRenderer
        /// field is set by reflection as a scene file would set it.
        /// </summary>
        static DPSortingProxyExample Sprite(float z, string layer, int order)
        {
            var go = new GameObject(layer);
            go.transform.position = new Vector3(0.0f, 0.0f, z);
            go.AddComponent<BoxCollider>();
            go.AddComponent<DPRaycastReceiver>();
            var sprite = go.AddComponent<SpriteRenderer>();
            sprite.sortingLayerID = SortingLayer.NameToID(layer);
            sprite.sortingOrder = order;
            var proxy = go.AddComponent<DPSortingProxyExample>();
            GiftBoxTests.Field(typeof(DPSortingProxyExample), "spriteRenderer").SetValue(proxy, sprite);
            return proxy;
        }

        [Fact]
        public void ATouchGoesToTheSpriteDrawnOnTopNotTheNearest()
        {
            EngineHost.Reset();
            EngineHost.IsEditor = true;
            EngineHost.SetSortingLayers("Back", "Front");
            var camera = new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            camera.transform.position = new Vector3(0.0f, 0.0f, -10.0f);
            // The Back sprite is nearer the camera and has the higher order, but Front's layer is
            // drawn later, so the touch must reach front.
            Sprite(-2.0f, "Back", 9);
            var front = Sprite(2.0f, "Front", 0);
            DPRaycastReceiver touched = null;
            DPInput.Instance.OnTouchDown += touch => touched = touch.raycastReceiver;

            EngineHost.MousePosition = camera.WorldToScreenPoint(Vector3.zero);
            EngineHost.SetMouseButton(0, true);
            EngineHost.Step();

            Assert.Same(front.gameObject, touched.gameObject);
        }

        [Fact]
        public void ItAnswersTheLayersDrawingOrderAndTheOrderInLayer()
        {
            EngineHost.Reset();
            EngineHost.SetSortingLayers("Back", "Front");
            var proxy = Sprite(0.0f, "Front", 4);

            // The layer value follows the layer's position, starting at 1: Front is 2 behind Back,
            // and becomes 1 once the layers are reordered; the order 4 passes through as set.
            Assert.Equal((2, 4), (proxy.GetSortingLayerValue(), proxy.GetOrderInLayer()));
            EngineHost.SetSortingLayers("Front", "Back");
            Assert.Equal(1, proxy.GetSortingLayerValue());
        }
    }
}
