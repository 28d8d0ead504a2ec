/*
 * Holds the start of a game round: the total bet, the cards dealt to each seat, a starting time
 * limit and an expected value per game event, which ToString prints in that order.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public struct StartSutdaGameResponse {
	public long totalBet;
	public Dictionary<PlayerPosition, List<Card>> playerCardDict; //向每一個玩家發的卡牌
	public float timelimit; //起始到時間
	public Dictionary<GameEventKind, int> ingameEventDict; //Key:遊戲事件, Value:期望值

	public override string ToString() {
		StringBuilder str = new StringBuilder();
		str.AppendFormat("<StartSutdaGameResponse>\n");
		str.AppendFormat("totalBet : {0}\n", totalBet);

		// Prints one line per seat with its cards separated by spaces; a null dictionary throws
		// here.
		foreach (var element in playerCardDict) {
			str.AppendFormat("{0} : ", element.Key);
			foreach (var card in element.Value) {
				str.AppendFormat("{0} ", card);
			}
			str.AppendFormat("\n");
		}

		str.AppendFormat("timelimit : {0}\n", timelimit);

		str.AppendFormat("ingameEventDict\n", ingameEventDict);
		foreach (var element in ingameEventDict) {
			str.AppendFormat("{0} : {1}\n", element.Key, element.Value);
		}

		return str.ToString();
	}
}
