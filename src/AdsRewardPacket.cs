/*
 * Converts ads-reward requests and responses to and from byte-keyed dictionaries. The writer
 * assigns keys 0, 1, 2… in field order, and the reader walks the same keys in the same order, so
 * both sides must keep the field order identical.
 */
using System.Collections.Generic;

public static class AdsRewardRequestParameters
{
    public static Dictionary<byte, object> GetParameters(AdsRewardRequest packet)
    {
        byte key = 0;

        var hash = new Dictionary<byte, object>();
        hash.Add(key++, packet.userId);
        return hash;
    }

    public static AdsRewardRequest GetRequest(Dictionary<byte, object> element)
    {
        byte key = 0;

        var packet = new AdsRewardRequest();

        // A missing key 0 leaves userId at its default. The cast unboxes, so the stored value must
        // be a boxed int, or an InvalidCastException is thrown.
        if (element.ContainsKey(key))
            packet.userId = (int)element[key++];

        return packet;
    }
}

public static class AdsRewardResponseParameters
{
    public static Dictionary<byte, object> GetParameters(AdsRewardResponse packet)
    {
        byte key = 0;

        var hash = new Dictionary<byte, object>();
        hash.Add(key++, packet.result);
        hash.Add(key++, packet.message);
        return hash;
    }

    public static AdsRewardResponse GetResponse(Dictionary<byte, object> element)
    {
        byte key = 0;

        var packet = new AdsRewardResponse();

        if (element.ContainsKey(key))
            packet.result = (OperationResult)element[key++];

        if (element.ContainsKey(key))
            packet.message = (ErrorMessage)element[key++];

        return packet;
    }
}
