/*
 * Converts a rejoin request to and from a byte-keyed dictionary with the user id at key 0 and the
 * room id at key 1. If key 0 is absent, both ids stay at their defaults.
 */
using System.Collections.Generic;

public static class RejoinRoomRequestParameters {
	public static Dictionary<byte, object> GetParameters(RejoinRoomRequest packet) {
		byte key = 0;
		Dictionary<byte, object> parameters = new Dictionary<byte, object>();
		parameters.Add(key++, packet.userId);
		parameters.Add(key++, packet.roomId);
		return parameters;
	}
	public static RejoinRoomRequest GetRequest(Dictionary<byte, object> element) {
		byte key = 0;
		RejoinRoomRequest request = new RejoinRoomRequest();
		if (element.ContainsKey(key)) {
			request.userId = (int) element[key++];
		}
		if (element.ContainsKey(key)) {
			request.roomId = (int) element[key++];
		}
		return request;
	}
}
