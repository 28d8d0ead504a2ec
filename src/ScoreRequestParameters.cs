/*
 * Carries a single user id at key 0 to and from a dictionary. An empty dictionary yields a request
 * whose userId stays at its default, and a value at key 0 that is not an int fails to unbox.
 */
using UnityEngine;
using System.Collections.Generic;

public static class ScoreRequestParameters
{
    public static Dictionary<byte, object> GetParameters(ScoreRequest packet)
    {
        byte parameterIndex = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add(parameterIndex++, packet.userId);
        return parameters;
    }

    public static ScoreRequest GetRequest(Dictionary<byte, object> element)
    {
        byte parameterIndex = 0;
        ScoreRequest packet = new ScoreRequest();
        if (element.ContainsKey(parameterIndex))
        {
            packet.userId = (int)element[parameterIndex++];
        }
        return packet;
    }
}
