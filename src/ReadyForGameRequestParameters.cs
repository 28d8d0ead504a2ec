/*
 * Converts a ready-for-game request to and from a byte-keyed dictionary holding the room id at key
 * 0 and the position at key 1. If key 0 is missing, the position is left unread.
 */
using System.Collections.Generic;

public static class ReadyForGameRequestParameters {
	public static Dictionary<byte, object> GetParameters(ReadyForGameRequest packet) {
		byte key = 0;
		Dictionary<byte, object> parameters = new Dictionary<byte, object>();
		parameters.Add(key++, packet.roomId);
		parameters.Add(key++, packet.pos);
		return parameters;
	}
	public static ReadyForGameRequest GetRequest(Dictionary<byte, object> element) {
		byte key = 0;
		ReadyForGameRequest request = new ReadyForGameRequest();
		if (element.ContainsKey(key)) {
			request.roomId = (int) element[key++];
		}
		if (element.ContainsKey(key)) {
			request.pos = (PlayerPosition) element[key++];
		}
		return request;
	}
}
