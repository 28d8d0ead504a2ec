/*
 * Converts a BettingRequest to and from a byte-keyed dictionary, with the room id at key 0, the
 * position at key 1 and the action at key 2. GetRequest must read in the same order GetParameters
 * adds, and each unboxing cast needs the stored value's exact type.
 */
using System.Collections.Generic;


public static class BettingRequestParameters
{
    public static Dictionary<byte, object> GetParameters(BettingRequest packet)
    {
        byte iKeyCode = 0;
        Dictionary<byte, object> dict = new Dictionary<byte, object>();
        dict.Add(iKeyCode++, packet.roomId);
        dict.Add(iKeyCode++, packet.pos);
        dict.Add(iKeyCode++, packet.action);

        return dict;
    }

    public static BettingRequest GetRequest(Dictionary<byte, object> element)
    {
        byte iKeyCode = 0;
        BettingRequest packet = new BettingRequest();
        if (element.ContainsKey(iKeyCode)) packet.roomId = (int)element[iKeyCode++];
        if (element.ContainsKey(iKeyCode)) packet.pos = (PlayerPosition)element[iKeyCode++];
        if (element.ContainsKey(iKeyCode)) packet.action = (BettingAction)element[iKeyCode++];

        return packet;
    }
}
