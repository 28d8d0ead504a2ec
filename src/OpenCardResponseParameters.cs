/*
 * Packs an OpenCardResponse into byte-keyed parameters and unpacks it in the same order. Result,
 * error message and position go at keys 0–2, and the card's month, pattern and opened flag at keys
 * 3–5.
 */
using System.Collections.Generic;


public static class OpenCardResponseParameters
{
    public static Dictionary<byte, object> GetParameters(OpenCardResponse packet)
    {
        byte iKeyCode = 0;
        Dictionary<byte, object> dict = new Dictionary<byte, object>();
        dict.Add(iKeyCode++, packet.result);
        dict.Add(iKeyCode++, packet.message);
        dict.Add(iKeyCode++, packet.pos);
        dict.Add(iKeyCode++, packet.card.month);
        dict.Add(iKeyCode++, packet.card.pattern);
        dict.Add(iKeyCode++, packet.card.isOpened);

        return dict;
    }

    public static OpenCardResponse GetResponse(Dictionary<byte, object> element)
    {
        byte iKeyCode = 0;
        OpenCardResponse packet = new OpenCardResponse();
        if (element.ContainsKey(iKeyCode)) packet.result = (OperationResult)element[iKeyCode++];
        if (element.ContainsKey(iKeyCode)) packet.message = (ErrorMessage)element[iKeyCode++];
        if (element.ContainsKey(iKeyCode)) packet.pos = (PlayerPosition)element[iKeyCode++];
        // The card's fields are assigned onto the existing packet.card rather than a new Card. All
        // three are read once key 3 exists, with keys 4 and 5 taken as present.
        if (element.ContainsKey(iKeyCode))
        {
            packet.card.month = (int)element[iKeyCode++];
            packet.card.pattern = (int)element[iKeyCode++];
            packet.card.isOpened = (bool)element[iKeyCode++];
        }

        return packet;
    }
}
