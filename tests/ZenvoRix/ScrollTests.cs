/*
 * Checks two drag scrollers: one moves a collider object in world space under the mouse, the other
 * moves a UI container under touch. Each test drags, releases, and runs enough frames for coasting
 * to settle. It then asserts the distance followed, that motion continues after release, and the
 * resting offset at the content's edge. Slide and Finger script the input frame by frame through
 * EngineHost.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using ZenvoRix;

namespace Tests.ZenvoRix
{
    public class ScrollTests
    {
        /// <summary>
        /// Moves the mouse right from the screen centre by pixelsPerFrame each frame; 20 frames at
        /// 40 end 800 pixels right, at x 1760.
        /// </summary>
        static void Slide(int frames, float pixelsPerFrame)
        {
            for (int i = 1; i <= frames; i++)
            {
                EngineHost.MousePosition = new Vector2(960 + pixelsPerFrame * i, 540);
                EngineHost.Step();
            }
        }

        static Touch Finger(int id, float x, TouchPhase phase) => new Touch { fingerId = id, position = new Vector2(x, 540), phase = phase };

        static RectTransform Rect(string name, RectTransform parent, float width)
        {
            var rect = new GameObject(name).AddComponent<RectTransform>();
            rect.SetParent(parent);
            rect.anchoredPosition = Vector2.zero;
            rect.sizeDelta = new Vector2(width, parent == null ? 1080 : 200);
            return rect;
        }

        [Fact]
        public void ColliderScrollerFollowsTheMouseCoastsAfterReleaseAndStopsAtTheBound()
        {
            EngineHost.Reset();
            var camera = Build.MainCamera(new Vector3(0, 0, -10), true);
            var content = Build.With<BoxCollider>("content", Vector3.zero);
            content.size = new Vector3(40, 4, 1);
            Build.Set(content.gameObject.AddComponent<ColliderScroller>(), "_camera", camera);
            EngineHost.Step();
            EngineHost.MousePosition = new Vector2(960, 540);
            EngineHost.SetMouseButton(0, true);
            EngineHost.Step();
            Slide(20, 40);
            float followed = content.transform.position.x;
            // 800 pixels at 10 world units per 1080-pixel screen height is about 7.407.
            Assert.Equal(800 * 10 / 1080f, followed, 3);

            EngineHost.SetMouseButton(0, false);
            EngineHost.Step();
            // The content keeps moving after release instead of stopping where the mouse left it.
            Assert.True(content.transform.position.x > followed);
            EngineHost.Run(120);
            // The 40-wide box has half-width 20 and the view half-width is 5 * 1920 / 1080, about
            // 8.889, so it rests at about 11.111 with its left edge on the view's left edge.
            Assert.Equal(20 - 5 * 1920 / 1080f, content.transform.position.x, 3);
            Assert.Equal(0f, content.transform.position.y);
        }

        [Fact]
        public void UIScrollViewMovesItsContainerWithADragCoastsAndStopsInsideTheViewport()
        {
            EngineHost.Reset();
            // Size 540 is half the 1080-pixel height, so with the camera centred on the canvas one
            // unit is one pixel and offsets read in screen pixels.
            var camera = Build.MainCamera(new Vector3(960, 540, -10), true, 540);
            var canvas = Rect("canvas", null, 1920);
            canvas.position = new Vector3(960, 540, 0);
            var scaler = canvas.gameObject.AddComponent<CanvasScaler>();
            scaler.referenceResolution = new Vector2(1920, 1080);
            // Matching height against a 1080 reference keeps the canvas scale at 1 on this screen.
            scaler.matchWidthOrHeight = 1;
            var viewport = Rect("viewport", canvas, 800);
            var container = Rect("container", viewport, 2000);
            var view = viewport.gameObject.AddComponent<UIScrollView>();
            Build.Set(view, "_viewport", viewport);
            Build.Set(view, "_container", container);
            Build.Set(view, "_camera", camera);
            viewport.gameObject.AddComponent<Image>();
            new GameObject("EventSystem").AddComponent<EventSystem>();
            EngineHost.Step();

            // Finger 0 goes down first and lifts while finger 1, now the only touch, still drags from 960 and lifts at 630.
            EngineHost.SetTouches(Finger(0, 1200, TouchPhase.Began));
            EngineHost.Step();
            EngineHost.SetTouches(Finger(0, 1200, TouchPhase.Stationary), Finger(1, 960, TouchPhase.Began));
            EngineHost.Step();
            for (int i = 1; i <= 10; i++)
            {
                var dragging = Finger(1, 960 - 30 * i, TouchPhase.Moved);
                // Frames 1 to 3 keep finger 0 stationary, frame 4 ends it, and from frame 5 only
                // finger 1 is reported.
                EngineHost.SetTouches(i < 4 ? new[] { Finger(0, 1200, TouchPhase.Stationary), dragging } : i == 4 ? new[] { Finger(0, 1200, TouchPhase.Ended), dragging } : new[] { dragging });
                EngineHost.Step();
            }
            Assert.Equal(-270f, container.anchoredPosition.x, 2);
            EngineHost.SetTouches(Finger(1, 630, TouchPhase.Ended));
            EngineHost.Run(2);
            // Two frames after release it has coasted past where the drag left it.
            Assert.True(container.anchoredPosition.x < -300f);
            EngineHost.Run(180);
            // The 2000-wide container centred in the 800-wide viewport stops when its right edge
            // meets the viewport's: 400 - 1000 = -600.
            Assert.Equal(-600f, container.anchoredPosition.x, 3);
            Assert.Equal(0f, container.anchoredPosition.y);
        }
    }
}
