// Stand-in for Unity's EventSystem, PointerEventData and drag/click handlers (UnityEngine.EventSystems); not Unity's code.
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.EventSystems;

public interface IEventSystemHandler { }
public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

public class UIBehaviour : MonoBehaviour { }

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
    PointerEventData press; GameObject target; bool dragging;
    public int pixelDragThreshold = 10;
    public static EventSystem current { get => cur != null ? cur : cur = FindObjectOfType<EventSystem>(); set => cur = value; }

    // The topmost (last created) raycast target whose world corners (screen pixels) hold the point.
    static Graphic Hit(Vector2 p)
    {
        var c = new Vector3[4];
        return FindObjectsOfType<Graphic>().LastOrDefault(g =>
        {
            if (!g.enabled || !g.raycastTarget || !(g.transform is RectTransform rt)) return false;
            rt.GetWorldCorners(c);
            return Enumerable.Range(0, 4).All(k => (c[(k + 1) % 4].x - c[k].x) * (p.y - c[k].y) - (c[(k + 1) % 4].y - c[k].y) * (p.x - c[k].x) <= 0);
        });
    }

    public bool IsPointerOverGameObject() => IsPointerOverGameObject(-1);

    // Negative ids are the mouse, others a touch's fingerId.
    public bool IsPointerOverGameObject(int pointerId)
    {
        int i = Input.touchList.FindIndex(t => t.fingerId == pointerId);
        return pointerId < 0 ? Hit(Input.mousePosition) != null : i >= 0 && Hit(Input.touchList[i].position) != null;
    }

    // Left mouse button as pointer -1: a drag past pixelDragThreshold (begin, drag, end), else a click, to the pressed
    // target's first handler up its parents.
    void Update()
    {
        Vector2 p = Input.mousePosition;
        if (Input.GetMouseButtonDown(0)) { press = new PointerEventData(this) { position = p, pressPosition = p }; target = Hit(p)?.gameObject; dragging = false; }
        if (press == null) return;
        press.delta = p - press.position; press.position = p;
        if (!dragging && Input.GetMouseButton(0) && (p - press.pressPosition).magnitude >= pixelDragThreshold) { dragging = true; Send<IBeginDragHandler>(h => h.OnBeginDrag(press)); }
        if (dragging && press.delta != Vector2.zero) Send<IDragHandler>(h => h.OnDrag(press));
        if (!Input.GetMouseButtonUp(0)) return;
        if (dragging) Send<IEndDragHandler>(h => h.OnEndDrag(press));
        else if (Hit(p)?.gameObject == target) Send<IPointerClickHandler>(h => h.OnPointerClick(press));
        press = null;
    }

    void Send<T>(System.Action<T> call)
    {
        for (var t = target ? target.transform : null; t != null; t = t.parent)
            if (t.GetComponent<T>() is T h) { call(h); return; }
    }
}
