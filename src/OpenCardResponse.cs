/*
 * Holds the reply to opening a card; ToString prints each field on its own line.
 */
using UnityEngine;
using System.Text;

public struct OpenCardResponse {
	public OperationResult result;
	public ErrorMessage message;

	/// <summary>
	/// Seat and card sent back along with the result and message.
	/// </summary>
	public PlayerPosition pos;
	public Card card;

	public override string ToString() {
		StringBuilder str = new StringBuilder();
		str.AppendFormat("<OpenCardResponse>\n");
		str.AppendFormat("result : {0}\n", result);
		str.AppendFormat("message : {0}\n", message);
		str.AppendFormat("pos : {0}\n", pos);
		str.AppendFormat("card : {0}\n", card);
		return str.ToString();
	}
}
