/*
 * Converts free-charge request and response packets to and from a dictionary whose keys count up
 * from 0 in field order, so a map built by GetParameters and passed to the matching GetRequest or
 * GetResponse rebuilds the same fields.
 */
using System.Collections.Generic;

public static class FreeChargeRequestParameters
{
    public static Dictionary<byte, object> GetParameters(FreeChargeRequest packet)
    {
        byte index = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add(index++, packet.userId);
        return parameters;
    }

    public static FreeChargeRequest GetRequest(Dictionary<byte, object> element)
    {
        byte index = 0;
        FreeChargeRequest request = new FreeChargeRequest();
        if (element.ContainsKey(index)) request.userId = (int)element[index++];
        return request;
    }
}

public static class FreeChargeResponseParameters
{
    public static Dictionary<byte, object> GetParameters(FreeChargeResponse packet)
    {
        byte index = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add(index++, packet.result);
        parameters.Add(index++, packet.message);
        parameters.Add(index++, packet.gold);
        return parameters;
    }

    public static FreeChargeResponse GetResponse(Dictionary<byte, object> element)
    {
        byte index = 0;
        FreeChargeResponse response = new FreeChargeResponse();
        // The key index advances only when a key is found, so once one key is missing every later
        // field keeps its default. Each cast unboxes, and it throws if the stored type differs.
        if (element.ContainsKey(index)) response.result = (OperationResult)element[index++];
        if (element.ContainsKey(index)) response.message = (ErrorMessage)element[index++];
        if (element.ContainsKey(index)) response.gold = (long)element[index++];
        return response;
    }
}
