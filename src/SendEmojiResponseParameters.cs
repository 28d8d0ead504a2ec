/*
 * Converts the emoji broadcast to a dictionary and back, with the sender's position at key 0 and
 * the emoji number at key 1. Without key 0 the reader skips both fields and leaves them at their
 * defaults.
 */
using UnityEngine;
using System.Collections.Generic;

public static class SendEmojiResponseParameters
{
    public static Dictionary<byte, object> GetParameters(SendEmojiResponse packet)
    {
        byte parameterIndex = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add(parameterIndex++, packet.pos);
        parameters.Add(parameterIndex++, packet.emojiNo);
        return parameters;
    }

    public static SendEmojiResponse GetResponse(Dictionary<byte, object> element)
    {
        byte parameterIndex = 0;
        SendEmojiResponse packet = new SendEmojiResponse();
        if (element.ContainsKey(parameterIndex))
        {
            packet.pos = (PlayerPosition)element[parameterIndex++];
        }
        if (element.ContainsKey(parameterIndex))
        {
            packet.emojiNo = (int)element[parameterIndex++];
        }
        return packet;
    }
}
