/*
 * Converts room-info requests and responses to and from byte-keyed dictionaries. The response is
 * flattened into eleven fixed fields at keys 0 to 10, followed by blocks for players, per-position
 * card lists and in-game event counts. Each block is led by its entry count, so the reader knows
 * how many keys to consume. The reader must walk the keys in exactly the order GetParameters wrote
 * them, since every key after the header depends on the counts before it.
 */
using System.Collections.Generic;

public static class RoomInfoRequestParameters {
	public static Dictionary<byte, object> GetParameters(RoomInfoRequest packet) {
		byte key = 0;
		Dictionary<byte, object> parameters = new Dictionary<byte, object>();
		parameters.Add(key++, packet.userId);
		parameters.Add(key++, packet.roomId);
		return parameters;
	}
	public static RoomInfoRequest GetRequest(Dictionary<byte, object> element) {
		byte key = 0;
		RoomInfoRequest request = new RoomInfoRequest();
		if (element.ContainsKey(key)) {
			request.userId = (int) element[key++];
		}
		if (element.ContainsKey(key)) {
			request.roomId = (int) element[key++];
		}
		return request;
	}
}
public static class RoomInfoResponseParameters {
	public static Dictionary<byte, object> GetParameters(RoomInfoResponse packet) {
		// Because key is a byte, the whole response must fit in 256 keys. In an unchecked context,
		// the 257th Add wraps the key to 0 and throws ArgumentException because that key already
		// exists.
		byte key = 0;
		Dictionary<byte, object> parameters = new Dictionary<byte, object>();
		parameters.Add(key++, packet.result);
		parameters.Add(key++, packet.message);
		parameters.Add(key++, packet.kind);
		parameters.Add(key++, packet.mode);
		parameters.Add(key++, packet.gState);
		parameters.Add(key++, packet.rState);
		parameters.Add(key++, packet.totalBet);
		parameters.Add(key++, packet.callCost);
		parameters.Add(key++, packet.myPlayerPos);
		parameters.Add(key++, packet.currentPos);
		parameters.Add(key++, packet.firstPos);
		// Players start at key 12 and take nine keys each, so two players fill keys 12 to 29 and
		// put the card count at key 30.
		parameters.Add(key++, packet.players.Count);
		foreach (KeyValuePair<PlayerPosition, PlayerInfo> element in packet.players) {
			parameters.Add(key++, element.Key);
			parameters.Add(key++, element.Value.poType);
			parameters.Add(key++, element.Value.illustNum);
			parameters.Add(key++, element.Value.picURL);
			parameters.Add(key++, element.Value.nickname);
			parameters.Add(key++, element.Value.gold);
			parameters.Add(key++, element.Value.isPlaying);
			parameters.Add(key++, element.Value.isDead);
			parameters.Add(key++, element.Value.isAllIn);
		}
		// Each position takes two keys plus three per card. With the card count at 30, two
		// positions holding two cards each fill keys 31 to 46, putting the event count at 47.
		parameters.Add(key++, packet.playerCardDict.Count);
		foreach (KeyValuePair<PlayerPosition, List<Card>> element in packet.playerCardDict) {
			parameters.Add(key++, element.Key);
			parameters.Add(key++, element.Value.Count);
			foreach (Card card in element.Value) {
				parameters.Add(key++, card.month);
				parameters.Add(key++, card.pattern);
				parameters.Add(key++, card.isOpened);
			}
		}
		parameters.Add(key++, packet.ingameEventDict.Count);
		foreach (KeyValuePair<GameEventKind, int> element in packet.ingameEventDict) {
			parameters.Add(key++, element.Key);
			parameters.Add(key++, element.Value);
		}
		return parameters;
	}
	public static RoomInfoResponse GetResponse(Dictionary<byte, object> element) {
		byte key = 0;
		RoomInfoResponse response = new RoomInfoResponse();
		if (element.ContainsKey(key)) {
			response.result = (OperationResult) element[key++];
		}
		if (element.ContainsKey(key)) {
			response.message = (ErrorMessage) element[key++];
		}
		if (element.ContainsKey(key)) {
			response.kind = (RoomKind) element[key++];
		}
		if (element.ContainsKey(key)) {
			response.mode = (GameMode) element[key++];
		}
		if (element.ContainsKey(key)) {
			response.gState = (GameState) element[key++];
		}
		if (element.ContainsKey(key)) {
			response.rState = (RematchState) element[key++];
		}
		if (element.ContainsKey(key)) {
			response.totalBet = (long) element[key++];
		}
		if (element.ContainsKey(key)) {
			response.callCost = (long) element[key++];
		}
		if (element.ContainsKey(key)) {
			response.myPlayerPos = (PlayerPosition) element[key++];
		}
		if (element.ContainsKey(key)) {
			response.currentPos = (PlayerPosition) element[key++];
		}
		if (element.ContainsKey(key)) {
			response.firstPos = (PlayerPosition) element[key++];
		}
		// Each collection is created before its count check, so the response always holds non-null
		// dictionaries, which are empty when the count key is absent.
		response.players = new Dictionary<PlayerPosition, PlayerInfo>();
		if (element.ContainsKey(key)) {
			int playerLength = (int) element[key++];
			// Only the count is checked. Inside the loop, keys are read without ContainsKey, so a
			// dictionary shorter than the counts promise throws KeyNotFoundException, and a
			// repeated position makes Add throw ArgumentException.
			for (int i = 0; i < playerLength; i++) {
				PlayerPosition posKey = (PlayerPosition) element[key++];
				// Object initializer members are evaluated in the order written, which keeps these
				// key++ reads in step with the write order from poType through isAllIn.
				PlayerInfo playerValue = new PlayerInfo {
					poType = (PortraitType) element[key++],
					illustNum = (int) element[key++],
					picURL = (string) element[key++],
					nickname = (string) element[key++],
					gold = (long) element[key++],
					isPlaying = (bool) element[key++],
					isDead = (bool) element[key++],
					isAllIn = (bool) element[key++]
				};
				response.players.Add(posKey, playerValue);
			}
		}
		response.playerCardDict = new Dictionary<PlayerPosition, List<Card>>();
		if (element.ContainsKey(key)) {
			int cardDictLength = (int) element[key++];
			for (int i = 0; i < cardDictLength; i++) {
				PlayerPosition posKey = (PlayerPosition) element[key++];
				List<Card> cardValue = new List<Card>();
				int cardLength = (int) element[key++];
				for (int j = 0; j < cardLength; j++) {
					Card card = new Card {
						month = (int) element[key++],
						pattern = (int) element[key++],
						isOpened = (bool) element[key++]
					};
					cardValue.Add(card);
				}
				response.playerCardDict.Add(posKey, cardValue);
			}
		}
		response.ingameEventDict = new Dictionary<GameEventKind, int>();
		if (element.ContainsKey(key)) {
			int ingameEventLength = (int) element[key++];
			for (int i = 0; i < ingameEventLength; i++) {
				// Arguments are evaluated left to right, so the first key++ yields the event kind
				// and the second yields its value.
				response.ingameEventDict.Add((GameEventKind) element[key++], (int) element[key++]);
			}
		}
		return response;
	}
}
