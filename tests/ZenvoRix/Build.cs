/*
 * Test helpers that place named objects with a component, set private fields by reflection, create
 * a camera tagged MainCamera, and move the mouse to a world point's screen position through that
 * camera.
 */
using System.Reflection;
using UnityEngine;

namespace Tests.ZenvoRix
{
    // Builds scene pieces as a scene file would, including private [SerializeField] fields.
    static class Build
    {
        /// <summary>
        /// Looks only for non-public instance fields on the object's runtime type, the ones a scene
        /// file fills through [SerializeField].
        /// </summary>
        public static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

        public static Camera MainCamera(Vector3 position, bool orthographic = false, float size = 5)
        {
            var camera = With<Camera>("Main Camera", position);
            camera.tag = "MainCamera";
            camera.orthographic = orthographic;
            camera.orthographicSize = size;
            return camera;
        }

        public static T With<T>(string name, Vector3 position) where T : Component
        {
            var go = new GameObject(name);
            go.transform.position = position;
            return go.AddComponent<T>();
        }

        /// <summary>
        /// Uses Camera.main, so a camera tagged MainCamera must exist first; the screen depth is
        /// dropped.
        /// </summary>
        public static Vector2 OnScreen(Vector3 world) => Camera.main.WorldToScreenPoint(world);

        public static void Mouse(Vector3 world, bool down)
        {
            EngineHost.MousePosition = OnScreen(world);
            EngineHost.SetMouseButton(0, down);
        }
    }
}
