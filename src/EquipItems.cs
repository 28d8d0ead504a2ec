using UnityEngine;

/// <summary>
/// This very simple script shows how one might go about equipping items at start.
/// You don't need this script if you always start the game with items already equipped.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
    /// <summary>
    /// List of item IDs to equip.
    /// </summary>

    public int[] itemIDs;

    /// <summary>
    /// Equips the listed items once, then removes this component.
    /// </summary>
    void Start()
    {
        if (itemIDs != null && itemIDs.Length > 0)
        {
            InvEquipment eq = GetComponent<InvEquipment>();

            if (eq == null)
            {
                eq = gameObject.AddComponent<InvEquipment>();
            }

            // The integer Random.Range excludes its upper bound, so quality falls in 0..11. The
            // Quality enum must have at least 12 values.
            int qualityCount = 12;

            for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
            {
                int itemID = itemIDs[i];
                // An unknown ID is logged and skipped, and the remaining IDs are still equipped.
                InvBaseItem baseItem = InvDatabase.FindByID(itemID);

                if (baseItem != null)
                {
                    InvGameItem item = new InvGameItem(itemID, baseItem);
                    item.quality = (InvGameItem.Quality)Random.Range(0, qualityCount);
                    item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
                    eq.Equip(item);
                }
                else Debug.LogWarning("Can't resolve the item ID of " + itemID);
            }
        }
        // This runs even when itemIDs is null or empty, so the component never stays.
        Destroy(this);
    }
}
