using UnityEngine;

/// <summary>
/// This script visualizes and equips items -- for example weapons or hats, onto a standard biped.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
    /// <summary>
    /// Attachment slot that must be matched up with the item's slot.
    /// </summary>
    
    public InvBaseItem.Slot slot;

    GameObject mPrefab;
    GameObject mChild;
    
    /// <summary>
    /// Attach the specified prefab to the attachment point.
    /// </summary>
    
    public GameObject Attach (GameObject prefab)
    {
        // Passing the prefab that is already attached changes nothing and returns the existing
        // child. Passing null removes the child.
        if (mPrefab != prefab)
        {
            mPrefab = prefab;

            // Remove the current child
            if (mChild != null) Destroy(mChild);
            
            if (mPrefab != null)
            {
                Transform trans = transform;
                // The child is spawned at the point's pose, then given an identity local
                // transform. This keeps it aligned with the point as the point moves.
                mChild = GameObject.Instantiate(mPrefab, trans.position, trans.rotation) as GameObject;
                Transform t = mChild.transform;

                t.parent = trans;
                t.localPosition = Vector3.zero;
                t.localRotation = Quaternion.identity;
                // Assigning parent keeps world scale, so local scale is reset to one here.
                t.localScale = Vector3.one;
            }
        }
        // Returns null when no prefab is attached.
        return mChild;
    }
}
