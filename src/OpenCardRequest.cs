/*
 * Holds the room, seat and card of a request to open a card; ToString prints one field per line.
 */
using UnityEngine;
using System.Text;

public struct OpenCardRequest {
	public int roomId;
	public PlayerPosition pos;
	public Card card;

	public override string ToString() {
		StringBuilder str = new StringBuilder();
		str.AppendFormat("<OpenCardRequest>\n");
		str.AppendFormat("roomId : {0}\n", roomId);
		str.AppendFormat("pos : {0}\n", pos);
		str.AppendFormat("card : {0}\n", card);
		return str.ToString();
	}
}
