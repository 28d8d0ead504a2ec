/*
 * Packs game-event-info requests and responses into byte-keyed dictionaries and back. The response
 * flattens its event list: result, message and the event count take keys 0 to 2, then each event
 * takes three consecutive keys for kind, start and end. The times travel as strings in the
 * DataFormat.DATETIME format.
 */
using System;
using System.Collections.Generic;

public static class GameEventInfoRequestParameters
{
    public static Dictionary<byte, object> GetParameters(GameEventInfoRequest packet)
    {
        byte key = 0;

        var hash = new Dictionary<byte, object>();
        hash.Add(key++, packet.userId);
        return hash;
    }

    public static GameEventInfoRequest GetRequest(Dictionary<byte, object> element)
    {
        byte key = 0;

        var packet = new GameEventInfoRequest();

        if (element.ContainsKey(key))
            packet.userId = (int)element[key++];

        return packet;
    }
}

public static class GameEventInfoResponseParameters
{
    public static Dictionary<byte, object> GetParameters(GameEventInfoResponse packet)
    {
        byte key = 0;

        var hash = new Dictionary<byte, object>();
        hash.Add(key++, packet.result);
        hash.Add(key++, packet.message);
        // The count comes before the entries so the reader knows how many triples follow. Because
        // key is a byte, 84 events fill up to key 254 (2 + 3 × 84). An 85th event wraps the key to
        // 0 in the default unchecked context, and Add then throws on the duplicate key.
        hash.Add(key++, packet.infoList.Count);
        foreach(GameEventInfo info in packet.infoList)
        {
            hash.Add(key++, info.kind);
            hash.Add(key++, info.startTime.ToString(DataFormat.DATETIME));
            hash.Add(key++, info.endTime.ToString(DataFormat.DATETIME));
        }
        return hash;
    }

    public static GameEventInfoResponse GetResponse(Dictionary<byte, object> element)
    {
        byte key = 0;

        var packet = new GameEventInfoResponse();

        if (element.ContainsKey(key))
            packet.result = (OperationResult)element[key++];

        if (element.ContainsKey(key))
            packet.message = (ErrorMessage)element[key++];

        if (element.ContainsKey(key))
        {
            int listCount = (int)element[key++];
            packet.infoList = new List<GameEventInfo>();
            for(int i = 0; i < listCount; i++)
            {
                // Convert.ToDateTime parses with the current culture, so the string written with
                // DataFormat.DATETIME must be parseable on the reading side.
                GameEventInfo info = new GameEventInfo()
                {
                    kind = (GameEventKind)element[key++],
                    startTime = Convert.ToDateTime((string)element[key++]),
                    endTime = Convert.ToDateTime((string)element[key++]),
                };
                packet.infoList.Add(info);
            }
        }

        return packet;
    }
}
