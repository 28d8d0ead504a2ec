/*
 * Writes an allow-ads-reward response with result at key 0 and message at key 1, and reads them
 * back in that order, leaving a field at its default when its key is absent.
 */
using System.Collections.Generic;

public static class AllowAdsRewardResponseParameters
{
    public static Dictionary<byte, object> GetParameters(AllowAdsRewardResponse packet)
    {
        byte key = 0;

        var hash = new Dictionary<byte, object>();
        hash.Add(key++, packet.result);
        hash.Add(key++, packet.message);
        return hash;
    }

    public static AllowAdsRewardResponse GetResponse(Dictionary<byte, object> element)
    {
        byte key = 0;

        var packet = new AllowAdsRewardResponse();

        if (element.ContainsKey(key))
            packet.result = (OperationResult)element[key++];

        if (element.ContainsKey(key))
            packet.message = (ErrorMessage)element[key++];

        return packet;
    }
}
