/*
 * Packs a ranking query into a dictionary, with the user id at key 0 and the ranking kind at key
 * 1, and unpacks it in the same order. Absent keys leave the fields at their defaults.
 */
using UnityEngine;
using System.Collections.Generic;

public static class RankingRequestParameters
{
    public static Dictionary<byte, object> GetParameters(RankingRequest packet)
    {
        byte parameterIndex = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add(parameterIndex++, packet.userId);
        parameters.Add(parameterIndex++, packet.kind);
        return parameters;
    }

    public static RankingRequest GetRequest(Dictionary<byte, object> element)
    {
        byte parameterIndex = 0;
        RankingRequest packet = new RankingRequest();
        if (element.ContainsKey(parameterIndex))
        {
            // Unboxing needs the stored object to be exactly an int, so any other numeric type
            // throws InvalidCastException.
            packet.userId = (int)element[parameterIndex++];
        }
        if (element.ContainsKey(parameterIndex))
        {
            packet.kind = (RankingKind)element[parameterIndex++];
        }
        return packet;
    }
}
