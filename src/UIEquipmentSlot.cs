/*
 * Binds an item slot to one InvEquipment slot: the UI slot reads its displayed item from that
 * equipment slot and swaps items into it.
 */
using UnityEngine;

/// <summary>
/// Slot used by the equipment window.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
    public InvEquipment equipment;
    public InvBaseItem.Slot slot;

    protected override InvGameItem observedItem
    {
        get
        {
            return (equipment != null) ? equipment.GetItem(slot) : null;
        }
    }

    protected override InvGameItem Replace(InvGameItem item)
    {
        // With no equipment assigned, the offered item is handed back unchanged, so nothing is
        // stored.
        return (equipment != null) ? equipment.Replace(slot, item) : item;
    }
}
