// Stands in for the outside part of NGUI's inventory example (InvBaseItem, InvGameItem,
// InvDatabase, InvEquipment, UIItemSlot, UIItemStorage), which src's EquipItems, EquipRandomItem,
// UIEquipmentSlot, UIStorageSlot and InvAttachmentPoint use.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An item as the database describes it.
/// </summary>
public class InvBaseItem
{
    public enum Slot
    {
        None,
        Weapon,
        Shield,
        Body,
        Shoulders,
        Bracers,
        Boots,
        Trinket,
    }

    public Slot slot;
    public int minItemLevel;
    public int maxItemLevel;
}

/// <summary>
/// One item a player holds: a database item with its own quality and level.
/// </summary>
public class InvGameItem
{
    public enum Quality
    {
        Broken,
        Cursed,
        Damaged,
        Worn,
        Sturdy,
        Polished,
        Improved,
        Crafted,
        Superior,
        Enchanted,
        Epic,
        Legendary,
    }

    public int id;
    public InvBaseItem baseItem;
    public Quality quality;
    public int itemLevel;

    public InvGameItem(int id, InvBaseItem bi)
    {
        this.id = id;
        baseItem = bi;
    }
}

/// <summary>
/// A list of items. An item's ID is its position in the first enabled database.
/// </summary>
public class InvDatabase : MonoBehaviour
{
    static List<InvDatabase> mList = new List<InvDatabase>();

    public List<InvBaseItem> items = new List<InvBaseItem>();

    /// <summary>
    /// The enabled databases, oldest first.
    /// </summary>
    public static InvDatabase[] list
    {
        get
        {
            return mList.ToArray();
        }
    }

    void OnEnable()
    {
        mList.Add(this);
    }

    void OnDisable()
    {
        mList.Remove(this);
    }

    /// <summary>
    /// The item with this ID, or null.
    /// </summary>
    public static InvBaseItem FindByID(int id)
    {
        if (mList.Count == 0 || id < 0 || id >= mList[0].items.Count)
        {
            return null;
        }
        return mList[0].items[id];
    }
}

/// <summary>
/// What a character wears, one item per slot.
/// </summary>
public class InvEquipment : MonoBehaviour
{
    Dictionary<InvBaseItem.Slot, InvGameItem> mItems = new Dictionary<InvBaseItem.Slot, InvGameItem>();

    /// <summary>
    /// Puts the item in its slot and returns what was there; an item with no slot is handed back.
    /// </summary>
    public InvGameItem Equip(InvGameItem item)
    {
        if (item == null || item.baseItem == null || item.baseItem.slot == InvBaseItem.Slot.None)
        {
            return item;
        }
        return Replace(item.baseItem.slot, item);
    }

    /// <summary>
    /// Puts the item (or nothing, for null) in the slot and returns what was there.
    /// </summary>
    public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
    {
        InvGameItem previous = GetItem(slot);
        mItems[slot] = item;
        return previous;
    }

    public InvGameItem GetItem(InvBaseItem.Slot slot)
    {
        InvGameItem item;
        mItems.TryGetValue(slot, out item);
        return item;
    }
}

/// <summary>
/// The player's bag: numbered places, each holding one item or nothing.
/// </summary>
public class UIItemStorage : MonoBehaviour
{
    Dictionary<int, InvGameItem> mItems = new Dictionary<int, InvGameItem>();

    public InvGameItem GetItem(int slot)
    {
        InvGameItem item;
        mItems.TryGetValue(slot, out item);
        return item;
    }

    /// <summary>
    /// Puts the item (or nothing, for null) in the place and returns what was there.
    /// </summary>
    public InvGameItem Replace(int slot, InvGameItem item)
    {
        InvGameItem previous = GetItem(slot);
        mItems[slot] = item;
        return previous;
    }
}

/// <summary>
/// A slot on screen that shows one item; subclasses say where the item lives.
/// </summary>
public abstract class UIItemSlot : MonoBehaviour
{
    protected abstract InvGameItem observedItem { get; }

    protected abstract InvGameItem Replace(InvGameItem item);
}
