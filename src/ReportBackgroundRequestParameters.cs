/*
 * Converts a report of whether a player's app is in the background into a dictionary, using keys 0
 * to 2 for the room, the position and the flag, and reads it back in the same order.
 */
using UnityEngine;
using System.Collections.Generic;

public static class ReportBackgroundRequestParameters
{
    public static Dictionary<byte, object> GetParameters(ReportBackgroundRequest packet)
    {
        byte parameterIndex = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add(parameterIndex++, packet.roomId);
        parameters.Add(parameterIndex++, packet.pos);
        parameters.Add(parameterIndex++, packet.isBackground);
        return parameters;
    }

    public static ReportBackgroundRequest GetRequest(Dictionary<byte, object> element)
    {
        byte parameterIndex = 0;
        ReportBackgroundRequest packet = new ReportBackgroundRequest();
        // Fields are filled only while keys keep appearing in sequence. The first missing key
        // leaves that field and all later fields at their defaults.
        if (element.ContainsKey(parameterIndex))
        {
            packet.roomId = (int)element[parameterIndex++];
        }
        if (element.ContainsKey(parameterIndex))
        {
            packet.pos = (PlayerPosition)element[parameterIndex++];
        }
        if (element.ContainsKey(parameterIndex))
        {
            packet.isBackground = (bool)element[parameterIndex++];
        }
        return packet;
    }
}
