/*
 * Converts the answer to a rematch join into a dictionary with byte keys and back. Keys 0 to 5
 * hold the result, the error message, the position, the agreement flag, the gold after joining and
 * the total bet. The two methods share only this key order, so they must change together.
 */
using UnityEngine;
using System.Collections.Generic;

public static class JoinRematchResponseParameters
{
    public static Dictionary<byte, object> GetParameters(JoinRematchResponse packet)
    {
        byte parameterIndex = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add(parameterIndex++, packet.result);
        parameters.Add(parameterIndex++, packet.message);
        parameters.Add(parameterIndex++, packet.pos);
        parameters.Add(parameterIndex++, packet.agreement);
        parameters.Add(parameterIndex++, packet.afterGold);
        parameters.Add(parameterIndex++, packet.totalBet);
        return parameters;
    }

    public static JoinRematchResponse GetResponse(Dictionary<byte, object> element)
    {
        byte parameterIndex = 0;
        JoinRematchResponse packet = new JoinRematchResponse();
        // Each field is read only if its key exists. Once a key is absent the index stops there,
        // and every later field, such as afterGold and totalBet, keeps its default.
        if (element.ContainsKey(parameterIndex))
        {
            packet.result = (OperationResult)element[parameterIndex++];
        }
        if (element.ContainsKey(parameterIndex))
        {
            packet.message = (ErrorMessage)element[parameterIndex++];
        }
        if (element.ContainsKey(parameterIndex))
        {
            packet.pos = (PlayerPosition)element[parameterIndex++];
        }
        if (element.ContainsKey(parameterIndex))
        {
            packet.agreement = (bool)element[parameterIndex++];
        }
        if (element.ContainsKey(parameterIndex))
        {
            packet.afterGold = (long)element[parameterIndex++];
        }
        if (element.ContainsKey(parameterIndex))
        {
            packet.totalBet = (long)element[parameterIndex++];
        }
        return packet;
    }
}
