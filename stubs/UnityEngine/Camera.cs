// Stand-in for Unity's Camera and Screen (perspective/orthographic projection over the Screen size); not Unity's code.
using System;

namespace UnityEngine;

public static class Screen
{
    // 1920x1080.
    public static int width => EngineHost.S.width;
    public static int height => EngineHost.S.height;
}

public class Camera : Behaviour
{
    public float fieldOfView = 60f; // vertical, degrees
    public float nearClipPlane = 0.3f;
    public bool orthographic;
    public float orthographicSize = 5f;
    public float aspect => (float)Screen.width / Screen.height;

    // The first enabled camera on an active object tagged "MainCamera", or null.
    public static Camera main
    {
        get
        {
            foreach (var c in FindObjectsOfType<Camera>())
                if (c.enabled && c.gameObject.tag == "MainCamera") return c;
            return null;
        }
    }

    // Half extents of the view at that depth.
    Vector2 HalfExtent(float depth)
    {
        float hh = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * depth;
        return new Vector2(hh * aspect, hh);
    }

    public Vector3 ViewportToWorldPoint(Vector3 v)
    {
        var e = HalfExtent(v.z);
        var local = new Vector3((v.x * 2 - 1) * e.x, (v.y * 2 - 1) * e.y, v.z);
        return transform.position + transform.rotation * local;
    }

    public Vector3 WorldToViewportPoint(Vector3 p)
    {
        var local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
        var e = HalfExtent(local.z);
        return new Vector3((local.x / e.x + 1) * 0.5f, (local.y / e.y + 1) * 0.5f, local.z);
    }

    public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
    public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
    public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
    public Vector3 WorldToScreenPoint(Vector3 p) => ViewportToScreenPoint(WorldToViewportPoint(p));
    public Ray ScreenPointToRay(Vector3 s) => ViewportPointToRay(ScreenToViewportPoint(s));

    // From the near plane, away from the camera through the point.
    public Ray ViewportPointToRay(Vector3 v)
    {
        var near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
        var dir = orthographic ? transform.rotation * Vector3.forward : near - transform.position;
        return new Ray(near, dir);
    }
}
