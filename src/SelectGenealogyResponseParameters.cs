/*
 * Converts a SelectGenealogyResponse to and from a byte-keyed dictionary, with the result at key
 * 0, the error message at key 1 and the position at key 2. Decoding reads the keys in the same
 * order.
 */
using System.Collections.Generic;


public static class SelectGenealogyResponseParameters
{
    public static Dictionary<byte, object> GetParameters(SelectGenealogyResponse packet)
    {
        byte iKeyCode = 0;
        Dictionary<byte, object> dict = new Dictionary<byte, object>();
        dict.Add(iKeyCode++, packet.result);
        dict.Add(iKeyCode++, packet.message);
        dict.Add(iKeyCode++, packet.pos);

        return dict;
    }

    public static SelectGenealogyResponse GetResponse(Dictionary<byte, object> element)
    {
        byte iKeyCode = 0;
        SelectGenealogyResponse packet = new SelectGenealogyResponse();
        // Decoding stops at the first absent key, leaving later fields at their defaults.
        if (element.ContainsKey(iKeyCode)) packet.result = (OperationResult)element[iKeyCode++];
        if (element.ContainsKey(iKeyCode)) packet.message = (ErrorMessage)element[iKeyCode++];
        if (element.ContainsKey(iKeyCode)) packet.pos = (PlayerPosition)element[iKeyCode++];

        return packet;
    }
}
