/*
 * Converts a rematch join request to and from a dictionary, using keys 0, 1 and 2 for the room,
 * the seat position and the agreement flag, in that order on both sides.
 */
using UnityEngine;
using System.Collections.Generic;

public static class JoinRematchRequestParameters
{
    public static Dictionary<byte, object> GetParameters(JoinRematchRequest packet)
    {
        byte parameterIndex = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add(parameterIndex++, packet.roomId);
        parameters.Add(parameterIndex++, packet.pos);
        parameters.Add(parameterIndex++, packet.agreement);
        return parameters;
    }

    public static JoinRematchRequest GetRequest(Dictionary<byte, object> element)
    {
        byte parameterIndex = 0;
        JoinRematchRequest packet = new JoinRematchRequest();
        // A missing key stops the index from advancing, so the remaining fields keep their
        // defaults instead of being read from the wrong key.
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
            packet.agreement = (bool)element[parameterIndex++];
        }
        return packet;
    }
}
