/*
 * Converts an OpenCardRequest to and from byte-keyed parameters. The room id and position sit at
 * keys 0 and 1, and the card is spread over keys 2–4 as month, pattern and opened flag.
 */
using System.Collections.Generic;


public static class OpenCardRequestParameters
{
    public static Dictionary<byte, object> GetParameters(OpenCardRequest packet)
    {
        byte iKeyCode = 0;
        Dictionary<byte, object> dict = new Dictionary<byte, object>();
        dict.Add(iKeyCode++, packet.roomId);
        dict.Add(iKeyCode++, packet.pos);
        dict.Add(iKeyCode++, packet.card.month);
        dict.Add(iKeyCode++, packet.card.pattern);
        dict.Add(iKeyCode++, packet.card.isOpened);

        return dict;
    }

    public static OpenCardRequest GetRequest(Dictionary<byte, object> element)
    {
        byte iKeyCode = 0;
        OpenCardRequest packet = new OpenCardRequest();
        if (element.ContainsKey(iKeyCode)) packet.roomId = (int)element[iKeyCode++];
        if (element.ContainsKey(iKeyCode)) packet.pos = (PlayerPosition)element[iKeyCode++];
        // Only key 2 is checked. Keys 3 and 4 are assumed present with it, and a missing one
        // throws KeyNotFoundException.
        if (element.ContainsKey(iKeyCode))
        {
            packet.card.month = (int)element[iKeyCode++];
            packet.card.pattern = (int)element[iKeyCode++];
            packet.card.isOpened = (bool)element[iKeyCode++];
        }

        return packet;
    }
}
