/*
 * Converts move-room requests and responses to and from byte-keyed dictionaries. The request is
 * the join-room request layout plus a position at key 3, and the response uses the same three-key
 * layout as the join-room response. Keys follow write order, and a reader leaves every field from
 * the first missing key onward at its default.
 */
using System.Collections.Generic;

public static class MoveRoomRequestParameters {
	public static Dictionary<byte, object> GetParameters(MoveRoomRequest packet) {
		byte key = 0;
		Dictionary<byte, object> parameters = new Dictionary<byte, object>();
		parameters.Add(key++, packet.userId);
		parameters.Add(key++, packet.kind);
		parameters.Add(key++, packet.mode);
		parameters.Add(key++, packet.pos);
		return parameters;
	}
	/// <summary>
	/// If only keys 0 and 1 are present, userId and kind are set while mode and pos keep their
	/// defaults.
	/// </summary>
	public static MoveRoomRequest GetRequest(Dictionary<byte, object> element) {
		byte key = 0;
		MoveRoomRequest request = new MoveRoomRequest();
		if (element.ContainsKey(key)) {
			request.userId = (int) element[key++];
		}
		if (element.ContainsKey(key)) {
			request.kind = (RoomKind) element[key++];
		}
		if (element.ContainsKey(key)) {
			request.mode = (GameMode) element[key++];
		}
		if (element.ContainsKey(key)) {
			request.pos = (PlayerPosition) element[key++];
		}
		return request;
	}
}
public static class MoveRoomResponseParameters {
	public static Dictionary<byte, object> GetParameters(MoveRoomResponse packet) {
		byte key = 0;
		Dictionary<byte, object> parameters = new Dictionary<byte, object>();
		parameters.Add(key++, packet.result);
		parameters.Add(key++, packet.message);
		parameters.Add(key++, packet.roomId);
		return parameters;
	}
	public static MoveRoomResponse GetResponse(Dictionary<byte, object> element) {
		byte key = 0;
		MoveRoomResponse response = new MoveRoomResponse();
		if (element.ContainsKey(key)) {
			response.result = (OperationResult) element[key++];
		}
		if (element.ContainsKey(key)) {
			response.message = (ErrorMessage) element[key++];
		}
		if (element.ContainsKey(key)) {
			response.roomId = (int) element[key++];
		}
		return response;
	}
}
