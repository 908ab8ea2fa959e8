/*
 * Exercises three small components, each after a fresh EngineHost reset: DPPlane's clamped
 * raycast, ColliderEventListener's event relay, and ConstantRotate's per-frame turn with its
 * toggle.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using ZenvoRix;

namespace Tests.ZenvoRix
{
    public class ToolTests
    {
        [Fact]
        public void DPPlaneRaycastClampsAHitOutsideTheRectangleToItsEdge()
        {
            EngineHost.Reset();
            var plane = Build.With<DPPlane>("plane", new Vector3(1, 0, 5));
            plane.transform.rotation = Quaternion.Euler(0, 90, 0);
            plane.width = 4;
            plane.height = 2;
            // Turned 90 degrees about y, the plane lies at x = 1, and the rectangle spans z 3 to 7
            // (width 4 around 5) and y -1 to 1 (height 2 around 0). The ray meets x = 1 at (1, 3,
            // 8), which clamps to (1, 1, 7).
            Assert.True((new Vector3(1, 1, 7) - plane.Raycast(new Ray(new Vector3(-5, 3, 8), Vector3.right))).magnitude < 1e-4f);
        }

        [Fact]
        public void ColliderEventListenerRelaysContactsToSubscribersOnly()
        {
            EngineHost.Reset();
            var trigger = Build.With<BoxCollider>("trigger", Vector3.zero);
            trigger.isTrigger = true;
            var listener = trigger.gameObject.AddComponent<ColliderEventListener>();
            var ball = Build.With<Rigidbody>("ball", new Vector3(0, 3, 0));
            // With gravity off, the ball stays exactly where it is placed between runs.
            ball.useGravity = false;
            ball.gameObject.AddComponent<BoxCollider>();
            var log = new List<string>();
            ColliderEventListener.HandleTrigger dropped = c => log.Add("dropped");
            listener.OnTriggerEnterEvent += c => log.Add("enter " + c.name);
            listener.OnTriggerEnterEvent += dropped;
            // Removed before any contact, so "dropped" must never reach the log.
            listener.OnTriggerEnterEvent -= dropped;
            listener.OnTriggerExitEvent += c => log.Add("exit " + c.name);
            listener.OnCollisionEnterEvent += c => log.Add("collision " + c.collider.name);

            EngineHost.Run(3);
            // At y 0.5 the unit boxes overlap; at y 3 they are apart again.
            ball.transform.position = new Vector3(0, 0.5f, 0);
            EngineHost.Run(3);
            ball.transform.position = new Vector3(0, 3, 0);
            EngineHost.Run(3);
            Assert.Equal(new[] { "enter ball", "exit ball" }, log);

            // As a solid collider, the same overlap raises a collision instead of a trigger event.
            trigger.isTrigger = false;
            ball.transform.position = new Vector3(0, 0.5f, 0);
            EngineHost.Run(3);
            Assert.Equal("collision ball", log[2]);
        }

        [Fact]
        public void ConstantRotateTurnsSpeedTimesDeltaTimeAFrameUntilToggledOff()
        {
            EngineHost.Reset();
            var rotate = Build.With<ConstantRotate>("spinner", Vector3.zero);
            rotate.axis = ConstantRotate.RotatingAxis.Y;
            rotate.speed = 90;
            EngineHost.Run(30, 1 / 60f);
            // 90 degrees a second over 30 frames of 1/60 s is 45 degrees; the last step adds 90 /
            // 60 = 1.5.
            Assert.Equal(45f, rotate.transform.eulerAngles.y, 2);
            Assert.Equal(1.5f, rotate.GetLastIncrease(), 4);
            rotate.Toggle(false);
            EngineHost.Run(30);
            Assert.Equal(45f, rotate.transform.eulerAngles.y, 2);
        }
    }
}
