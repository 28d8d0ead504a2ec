using UnityEngine;

/// <summary>
/// Example script that picks a random item from the database, creates a game item out of it, and equips it.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
    public InvEquipment equipment;

    void OnClick()
    {
        if (equipment == null) return;
        // Only the first database in InvDatabase.list is used.
        var items = InvDatabase.list[0].items;
        if (items.Count == 0) return;

        int qualityCount = 12;
        int index = Random.Range(0, items.Count);
        InvBaseItem baseItem = items[index];
        // The position within that database's list serves as the item ID.
        InvGameItem item = new InvGameItem(index, baseItem);
        // Quality is drawn from 0..11 because the upper bound is exclusive.
        item.quality = (InvGameItem.Quality)Random.Range(0, qualityCount);
        item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
        equipment.Equip(item);
    }
}
