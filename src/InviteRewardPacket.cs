/*
 * Converts invite-reward requests (userId at key 0) and responses (result at key 0, message at key
 * 1) to and from byte-keyed dictionaries. Each field is read back only if its key is present.
 */
using System.Collections.Generic;

public static class InviteRewardRequestParameters
{
    public static Dictionary<byte, object> GetParameters(InviteRewardRequest packet)
    {
        byte key = 0;

        var hash = new Dictionary<byte, object>();
        hash.Add(key++, packet.userId);
        return hash;
    }

    public static InviteRewardRequest GetRequest(Dictionary<byte, object> element)
    {
        byte key = 0;

        var packet = new InviteRewardRequest();

        if (element.ContainsKey(key))
            packet.userId = (int)element[key++];

        return packet;
    }
}

public static class InviteRewardResponseParameters
{
    /// <summary>
    /// The key order here must match GetResponse below, which expects result first and message
    /// second.
    /// </summary>
    public static Dictionary<byte, object> GetParameters(InviteRewardResponse packet)
    {
        byte key = 0;

        var hash = new Dictionary<byte, object>();
        hash.Add(key++, packet.result);
        hash.Add(key++, packet.message);
        return hash;
    }

    public static InviteRewardResponse GetResponse(Dictionary<byte, object> element)
    {
        byte key = 0;

        var packet = new InviteRewardResponse();

        // If key 0 is absent, key stays 0 and the message check fails too, so both fields keep
        // their defaults.
        if (element.ContainsKey(key))
            packet.result = (OperationResult)element[key++];

        if (element.ContainsKey(key))
            packet.message = (ErrorMessage)element[key++];

        return packet;
    }
}
