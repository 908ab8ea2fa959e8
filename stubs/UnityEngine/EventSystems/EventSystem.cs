// Stand-in for Unity's EventSystem, PointerEventData and drag/click handlers (UnityEngine.EventSystems); not Unity's code.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.EventSystems;

public interface IEventSystemHandler { }
public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

public class UIBehaviour : MonoBehaviour { }

/// <summary>
/// The event system argument is not kept here, unlike Unity's BaseEventData, which holds it for its
/// currentInputModule.
/// </summary>
public class BaseEventData { public BaseEventData(EventSystem eventSystem) { } }

public class PointerEventData : BaseEventData
{
    public enum InputButton { Left = 0, Right = 1, Middle = 2 }
    public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    public int pointerId = -1;
    public Vector2 position, delta, pressPosition;
    public InputButton button;
}

public class EventSystem : UIBehaviour
{
    static EventSystem cur;
    class Pointer { public PointerEventData data; public GameObject target; public bool dragging; }
    readonly Dictionary<int, Pointer> pointers = new Dictionary<int, Pointer>();
    public int pixelDragThreshold = 10;
    /// <summary>
    /// Found lazily by a search here; in Unity an EventSystem becomes current when it is enabled.
    /// </summary>
    public static EventSystem current { get => cur != null ? cur : cur = FindObjectOfType<EventSystem>(); set => cur = value; }

    // The topmost (last created) raycast target whose world corners (screen pixels) hold the point.
    static Graphic Hit(Vector2 p)
    {
        var c = new Vector3[4];
        // Needs no Canvas or GraphicRaycaster and hits no colliders, while Unity finds targets
        // only through raycaster components.
        return FindObjectsOfType<Graphic>().LastOrDefault(g =>
        {
            if (!g.enabled || !g.raycastTarget || !(g.transform is RectTransform rt)) return false;
            rt.GetWorldCorners(c);
            return Enumerable.Range(0, 4).All(k => (c[(k + 1) % 4].x - c[k].x) * (p.y - c[k].y) - (c[(k + 1) % 4].y - c[k].y) * (p.x - c[k].x) <= 0);
        });
    }

    // Negative ids are the mouse, others a touch's fingerId.
    public bool IsPointerOverGameObject(int pointerId)
    {
        int i = Input.touchList.FindIndex(t => t.fingerId == pointerId);
        return pointerId < 0 ? Hit(Input.mousePosition) != null : i >= 0 && Hit(Input.touchList[i].position) != null;
    }

    // The left mouse button is pointer -1 and each touch is pointer fingerId: a drag past pixelDragThreshold (begin, drag,
    // end), else a click, to the pressed target's first handler up its parents.
    void Update()
    {
        // Reads Input itself, while in Unity an input module component drives these events; right
        // and middle buttons are ignored.
        Process(-1, Input.mousePosition, Input.GetMouseButtonDown(0), Input.GetMouseButton(0), Input.GetMouseButtonUp(0));
        foreach (var t in Input.touches)
        {
            bool ended = t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled;
            Process(t.fingerId, t.position, t.phase == TouchPhase.Began, !ended, ended);
        }
    }

    void Process(int id, Vector2 p, bool down, bool held, bool up)
    {
        if (down) pointers[id] = new Pointer { data = new PointerEventData(this) { pointerId = id, position = p, pressPosition = p }, target = Hit(p)?.gameObject };
        if (!pointers.TryGetValue(id, out var ptr)) return;
        var press = ptr.data;
        press.delta = p - press.position; press.position = p;
        if (!ptr.dragging && held && (p - press.pressPosition).magnitude >= pixelDragThreshold) { ptr.dragging = true; Send<IBeginDragHandler>(ptr.target, h => h.OnBeginDrag(press)); }
        if (ptr.dragging && press.delta != Vector2.zero) Send<IDragHandler>(ptr.target, h => h.OnDrag(press));
        if (!up) return;
        if (ptr.dragging) Send<IEndDragHandler>(ptr.target, h => h.OnEndDrag(press));
        else if (Hit(p)?.gameObject == ptr.target) Send<IPointerClickHandler>(ptr.target, h => h.OnPointerClick(press));
        pointers.Remove(id);
    }

    static void Send<T>(GameObject target, System.Action<T> call)
    {
        for (var t = target ? target.transform : null; t != null; t = t.parent)
            if (t.GetComponent<T>() is T h) { call(h); return; }
    }
}
