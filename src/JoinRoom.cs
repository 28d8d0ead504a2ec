/*
 * Converts join-room requests, join-room responses and per-player join notices to and from
 * dictionaries keyed by consecutive bytes starting at 0. Each GetParameters writes fields in a
 * fixed order, and the matching reader reads them back in that same order, so both sides must
 * change together when a field is added, removed or moved. A reader stops filling fields at the
 * first missing key and leaves the rest at their defaults.
 */
using System.Collections.Generic;

public static class JoinRoomRequestParameters {
	public static Dictionary<byte, object> GetParameters(JoinRoomRequest packet) {
		// Post-increment hands out keys 0, 1 and 2 to userId, kind and mode.
		byte key = 0;
		Dictionary<byte, object> parameters = new Dictionary<byte, object>();
		parameters.Add(key++, packet.userId);
		parameters.Add(key++, packet.kind);
		parameters.Add(key++, packet.mode);
		return parameters;
	}
	/// <summary>
	/// The key only advances inside a branch that found it, so if key 1 is missing, key stays 1,
	/// the mode check fails too, and kind and mode keep their defaults. Each cast unboxes, so a
	/// stored value of another type throws InvalidCastException.
	/// </summary>
	public static JoinRoomRequest GetRequest(Dictionary<byte, object> element) {
		byte key = 0;
		JoinRoomRequest request = new JoinRoomRequest();
		if (element.ContainsKey(key)) {
			request.userId = (int) element[key++];
		}
		if (element.ContainsKey(key)) {
			request.kind = (RoomKind) element[key++];
		}
		if (element.ContainsKey(key)) {
			request.mode = (GameMode) element[key++];
		}
		return request;
	}
}
public static class JoinRoomResponseParameters {
	public static Dictionary<byte, object> GetParameters(JoinRoomResponse packet) {
		byte key = 0;
		Dictionary<byte, object> parameters = new Dictionary<byte, object>();
		parameters.Add(key++, packet.result);
		parameters.Add(key++, packet.message);
		parameters.Add(key++, packet.roomId);
		return parameters;
	}
	public static JoinRoomResponse GetResponse(Dictionary<byte, object> element) {
		byte key = 0;
		JoinRoomResponse response = new JoinRoomResponse();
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
public static class JoinPlayerInfoParameters {
	public static Dictionary<byte, object> GetParameters(JoinPlayerInfo packet) {
		byte key = 0;
		Dictionary<byte, object> parameters = new Dictionary<byte, object>();
		// Reads straight through packet.player, so player must be set before encoding. Unlike the
		// room info player block, isDead and isAllIn are not written here.
		parameters.Add(key++, packet.pos);
		parameters.Add(key++, packet.player.poType);
		parameters.Add(key++, packet.player.illustNum);
		parameters.Add(key++, packet.player.picURL);
		parameters.Add(key++, packet.player.nickname);
		parameters.Add(key++, packet.player.gold);
		parameters.Add(key++, packet.player.isPlaying);
		return parameters;
	}
	public static JoinPlayerInfo GetResponse(Dictionary<byte, object> element) {
		byte key = 0;
		JoinPlayerInfo response = new JoinPlayerInfo();
		// The nested player is created first so the assignments below have an object to write
		// into. Fields whose keys are absent keep the defaults of this new PlayerInfo.
		response.player = new PlayerInfo();
		if (element.ContainsKey(key)) {
			response.pos = (PlayerPosition) element[key++];
		}
		if (element.ContainsKey(key)) {
			response.player.poType = (PortraitType) element[key++];
		}
		if (element.ContainsKey(key)) {
			response.player.illustNum = (int) element[key++];
		}
		if (element.ContainsKey(key)) {
			response.player.picURL = (string) element[key++];
		}
		if (element.ContainsKey(key)) {
			response.player.nickname = (string) element[key++];
		}
		if (element.ContainsKey(key)) {
			response.player.gold = (long) element[key++];
		}
		if (element.ContainsKey(key)) {
			response.player.isPlaying = (bool) element[key++];
		}
		return response;
	}
}
