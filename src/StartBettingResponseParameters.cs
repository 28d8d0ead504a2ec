/*
 * Encodes a StartBettingResponse as the first position at key 0, then the action list as a count
 * at key 1 plus one key per action, then the time limit. GetResponse walks the keys in the same
 * order.
 */
using System.Collections.Generic;


public static class StartBettingResponseParameters
{
    public static Dictionary<byte, object> GetParameters(StartBettingResponse packet)
    {
        byte iKeyCode = 0;
        Dictionary<byte, object> dict = new Dictionary<byte, object>();
        dict.Add(iKeyCode++, packet.firstPos);
        dict.Add(iKeyCode++, packet.actionList.Count);
        foreach (BettingAction element in packet.actionList)
        {
            dict.Add(iKeyCode++, element);
        }
        // With two actions at keys 2 and 3, timelimit goes to key 4.
        dict.Add(iKeyCode++, packet.timelimit);

        return dict;
    }

    public static StartBettingResponse GetResponse(Dictionary<byte, object> element)
    {
        byte iKeyCode = 0;
        StartBettingResponse packet = new StartBettingResponse();
        if (element.ContainsKey(iKeyCode)) packet.firstPos = (PlayerPosition)element[iKeyCode++];
        if (element.ContainsKey(iKeyCode))
        {
            packet.actionList = new List<BettingAction>();
            // Each action key is read unchecked, so the count must match the number of stored
            // actions.
            int actionListCount = (int)element[iKeyCode++];
            for (int actionListIdx = 0; actionListIdx < actionListCount; actionListIdx++)
            {
                BettingAction actionElement = (BettingAction)element[iKeyCode++];
                packet.actionList.Add(actionElement);
            }

        }
        if (element.ContainsKey(iKeyCode)) packet.timelimit = (float)element[iKeyCode++];

        return packet;
    }
}
