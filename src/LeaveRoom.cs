/*
 * Converts leave-room requests and responses to and from byte-keyed dictionaries. The request
 * holds the room id and position at keys 0 and 1, and the response holds result, message and
 * position at keys 0 to 2. Readers take the keys back in write order and leave every field from
 * the first absent key onward at its default.
 */
using System.Collections.Generic;

public static class LeaveRoomRequestParameters {
	public static Dictionary<byte, object> GetParameters(LeaveRoomRequest packet) {
		byte key = 0;
		Dictionary<byte, object> parameters = new Dictionary<byte, object>();
		parameters.Add(key++, packet.roomId);
		parameters.Add(key++, packet.pos);
		return parameters;
	}
	public static LeaveRoomRequest GetRequest(Dictionary<byte, object> element) {
		byte key = 0;
		LeaveRoomRequest request = new LeaveRoomRequest();
		if (element.ContainsKey(key)) {
			request.roomId = (int) element[key++];
		}
		if (element.ContainsKey(key)) {
			request.pos = (PlayerPosition) element[key++];
		}
		return request;
	}
}
public static class LeaveRoomResponseParameters {
	public static Dictionary<byte, object> GetParameters(LeaveRoomResponse packet) {
		byte key = 0;
		Dictionary<byte, object> parameters = new Dictionary<byte, object>();
		parameters.Add(key++, packet.result);
		parameters.Add(key++, packet.message);
		parameters.Add(key++, packet.pos);
		return parameters;
	}
	/// <summary>
	/// The position at key 2 is read only when both result and message were present.
	/// </summary>
	public static LeaveRoomResponse GetResponse(Dictionary<byte, object> element) {
		byte key = 0;
		LeaveRoomResponse response = new LeaveRoomResponse();
		if (element.ContainsKey(key)) {
			response.result = (OperationResult) element[key++];
		}
		if (element.ContainsKey(key)) {
			response.message = (ErrorMessage) element[key++];
		}
		if (element.ContainsKey(key)) {
			response.pos = (PlayerPosition) element[key++];
		}
		return response;
	}
}
