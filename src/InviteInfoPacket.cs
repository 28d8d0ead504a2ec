/*
 * Packs invite-info requests and responses into byte-keyed dictionaries and back. The response
 * writes result, message, inviteDay and inviteTime at keys 0 to 3 and the item count at key 4.
 * Each item then takes three keys for day, kind and count. The reader walks the same keys in the
 * same order and sizes itemArray from the count.
 */
using System;
using System.Collections.Generic;

public static class InviteInfoRequestParameters
{
    public static Dictionary<byte, object> GetParameters(InviteInfoRequest packet)
    {
        byte key = 0;

        var hash = new Dictionary<byte, object>();
        hash.Add(key++, packet.userId);
        return hash;
    }

    public static InviteInfoRequest GetRequest(Dictionary<byte, object> element)
    {
        byte key = 0;

        var packet = new InviteInfoRequest();

        if (element.ContainsKey(key))
            packet.userId = (int)element[key++];

        return packet;
    }
}

public static class InviteInfoResponseParameters
{
    public static Dictionary<byte, object> GetParameters(InviteInfoResponse packet)
    {
        byte key = 0;

        var hash = new Dictionary<byte, object>();
        hash.Add(key++, packet.result);
        hash.Add(key++, packet.message);
        hash.Add(key++, packet.inviteDay);
        hash.Add(key++, packet.inviteTime.ToString(DataFormat.DATETIME));
        // With keys 0 to 4 already taken, the byte key covers 83 items, ending at key 253 (4 + 3 ×
        // 83). Further items wrap the key to 0, and Add then throws on the duplicate key.
        hash.Add(key++, packet.itemArray.Length);
        foreach(InviteItem invite in packet.itemArray)
        {
            hash.Add(key++, invite.day);
            hash.Add(key++, invite.kind);
            hash.Add(key++, invite.count);
        }
        return hash;
    }

    public static InviteInfoResponse GetResponse(Dictionary<byte, object> element)
    {
        byte key = 0;

        var packet = new InviteInfoResponse();

        if (element.ContainsKey(key))
            packet.result = (OperationResult)element[key++];

        if (element.ContainsKey(key))
            packet.message = (ErrorMessage)element[key++];

        if (element.ContainsKey(key))
            packet.inviteDay = (int)element[key++];

        if (element.ContainsKey(key))
            packet.inviteTime = Convert.ToDateTime((string)element[key++]);

        if (element.ContainsKey(key))
        {
            int itemCount = (int)element[key++];
            packet.itemArray = new InviteItem[itemCount];
            for(int i = 0; i < itemCount; i++)
            {
                // Each unboxing cast must match the written type, so day has to arrive as a boxed
                // int and count as a boxed long; an int count would throw InvalidCastException.
                InviteItem invite = new InviteItem()
                {
                    day = (int)element[key++],
                    kind = (ItemKind)element[key++],
                    count = (long)element[key++],
                };
                packet.itemArray[i] = invite;
            }
        }

        return packet;
    }
}
