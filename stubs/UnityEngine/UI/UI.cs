// Stand-in for Unity's UI components (UnityEngine.UI): they keep their values, draw nothing; not Unity's code.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI;

public class Graphic : UIBehaviour
{
    public Color color = Color.white;
    public bool raycastTarget = true;
}

public class Text : Graphic
{
    public string text = "";
}

public class Image : Graphic { }

public class Selectable : UIBehaviour
{
    public bool interactable = true;
    /// <summary>
    /// Unity's checks interactable and parent CanvasGroups, not isActiveAndEnabled; this one needs
    /// isActiveAndEnabled and ignores CanvasGroups.
    /// </summary>
    public bool IsInteractable() => interactable && isActiveAndEnabled;
}

public class Button : Selectable, IPointerClickHandler
{
    [Serializable] public class ButtonClickedEvent : UnityEvent { }
    ButtonClickedEvent click; int owner;
    public ButtonClickedEvent onClick => Owned.Get(ref click, ref owner, GetInstanceID(), _ => new ButtonClickedEvent());

    public void OnPointerClick(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left && IsInteractable()) onClick.Invoke(); }
}

public class CanvasScaler : UIBehaviour
{
    public Vector2 referenceResolution = new Vector2(800, 600);
    public float matchWidthOrHeight;
}
