/*
 * Drag item that saves its start positions in Init and, when a drag ends, turns its spring and any
 * 2D box collider back on.
 */
using UnityEngine;

public class HandDragItem : UIDragDropItem
{
	public GameObject objHand_1;
	public GameObject objHand_2;
	public GameObject objHand_3;
	public SpringPosition sp;

	public Vector3 vecOriginLocalPos;
	public Vector3 vecOriginWorldPos;

	public void Init()
	{
		vecOriginLocalPos = transform.localPosition;
		vecOriginWorldPos = transform.position;
	}

	protected override void OnDragEnd()
	{
		sp.enabled = true;
		BoxCollider2D box = GetComponent<BoxCollider2D>();
		if ( box != null )
		{
			box.enabled = true;
		}
	}
}
