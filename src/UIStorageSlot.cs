/*
 * Binds an item slot to one numbered cell of a UIItemStorage, reading and swapping items through
 * that storage.
 */
using UnityEngine;

/// <summary>
/// Slot used by the player's inventory.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
    public UIItemStorage storage;
    public int slot;

    protected override InvGameItem observedItem
    {
        get
        {
            return (storage != null) ? storage.GetItem(slot) : null;
        }
    }

    protected override InvGameItem Replace(InvGameItem item)
    {
        // Without a storage, the offered item is returned unchanged and the slot shows nothing.
        return (storage != null) ? storage.Replace(slot, item) : item;
    }
}
