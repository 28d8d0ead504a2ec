// Stands in for NGUI's UIDragObject and UIDragDropItem, and for the finger that drags them:
// UIDragDropItem.Drag is the Player's whole drag-and-drop in place of a real one.
using System.Collections;
using UnityEngine;

/// <summary>
/// An object the finger moves. mPressed is true while the finger holds it.
/// </summary>
public class UIDragObject : MonoBehaviour
{
    public bool mPressed;
}

public class UIDragDropItem : MonoBehaviour
{
    // The finger moves the object this far down (local units) over this many frames.
    const float DragDistance = 600f;
    const int DragFrames = 20;

    /// <summary>
    /// Called when the finger lets go; the item stays where it was dropped.
    /// </summary>
    protected virtual void OnDragEnd()
    {
    }

    /// <summary>
    /// Drags the object as a finger would and drops it: presses it (UIDragObject.mPressed, any
    /// SpringPosition on it stopped), moves it straight down DragDistance over DragFrames frames,
    /// then lets go (OnDragEnd on an enabled UIDragDropItem, mPressed cleared). The object needs
    /// an enabled UIDragObject or UIDragDropItem, and its BoxCollider2D, if any, must be enabled.
    /// Returns false, doing nothing, when the object cannot be dragged.
    /// </summary>
    public static bool Drag(GameObject go)
    {
        UIDragObject dragObject = go.GetComponent<UIDragObject>();
        UIDragDropItem item = go.GetComponent<UIDragDropItem>();
        MonoBehaviour host = NGUITools.CanTouch(dragObject) ? dragObject : (MonoBehaviour)item;
        if (!NGUITools.CanTouch(host))
        {
            return false;
        }
        host.StartCoroutine(CoDrag(go.transform, dragObject, item));
        return true;
    }

    static IEnumerator CoDrag(Transform trans, UIDragObject dragObject, UIDragDropItem item)
    {
        if (dragObject != null)
        {
            dragObject.mPressed = true;
        }
        SpringPosition spring = trans.GetComponent<SpringPosition>();
        if (spring != null)
        {
            spring.enabled = false;
        }
        for (int i = 0; i < DragFrames; ++i)
        {
            trans.localPosition += new Vector3(0f, -DragDistance / DragFrames, 0f);
            yield return null;
        }
        if (item != null && item.enabled)
        {
            item.OnDragEnd();
        }
        if (dragObject != null)
        {
            dragObject.mPressed = false;
        }
    }
}
