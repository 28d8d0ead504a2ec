/*
 * Converts an emoji send request to a dictionary, with the room, the sender's position and the
 * emoji number at keys 0, 1 and 2, and rebuilds it in that order.
 */
using UnityEngine;
using System.Collections.Generic;

public static class SendEmojiRequestParameters
{
    public static Dictionary<byte, object> GetParameters(SendEmojiRequest packet)
    {
        byte parameterIndex = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add(parameterIndex++, packet.roomId);
        parameters.Add(parameterIndex++, packet.pos);
        parameters.Add(parameterIndex++, packet.emojiNo);
        return parameters;
    }

    public static SendEmojiRequest GetRequest(Dictionary<byte, object> element)
    {
        byte parameterIndex = 0;
        SendEmojiRequest packet = new SendEmojiRequest();
        if (element.ContainsKey(parameterIndex))
        {
            packet.roomId = (int)element[parameterIndex++];
        }
        if (element.ContainsKey(parameterIndex))
        {
            packet.pos = (PlayerPosition)element[parameterIndex++];
        }
        // The emoji number is read only when the room and the position came first, because any gap
        // stops the index before key 2.
        if (element.ContainsKey(parameterIndex))
        {
            packet.emojiNo = (int)element[parameterIndex++];
        }
        return packet;
    }
}
