/*
 * Serializes a BettingResponse into sequential byte keys and back: eleven scalar fields at keys
 * 0–10, then the action list as a count and its items, then the time limit. GetResponse reads in
 * the same order and advances the key only after each read.
 */
using System.Collections.Generic;


public static class BettingResponseParameters
{
    public static Dictionary<byte, object> GetParameters(BettingResponse packet)
    {
        byte iKeyCode = 0;
        Dictionary<byte, object> dict = new Dictionary<byte, object>();
        dict.Add(iKeyCode++, packet.result);
        dict.Add(iKeyCode++, packet.message);
        dict.Add(iKeyCode++, packet.pos);
        dict.Add(iKeyCode++, packet.action);
        dict.Add(iKeyCode++, packet.bet);
        dict.Add(iKeyCode++, packet.afterGold);
        dict.Add(iKeyCode++, packet.isSideBetting);
        dict.Add(iKeyCode++, packet.betLimit);
        dict.Add(iKeyCode++, packet.totalBet);
        dict.Add(iKeyCode++, packet.callCost);
        dict.Add(iKeyCode++, packet.nextPos);
        // The count tells the decoder how many of the following keys are actions. A null
        // actionList throws here when Count is read.
        dict.Add(iKeyCode++, packet.actionList.Count);
        foreach (BettingAction element in packet.actionList)
        {
            dict.Add(iKeyCode++, element);
        }
        // The key for timelimit depends on the list length. With three actions at keys 12–14,
        // timelimit is key 15.
        dict.Add(iKeyCode++, packet.timelimit);

        return dict;
    }

    public static BettingResponse GetResponse(Dictionary<byte, object> element)
    {
        byte iKeyCode = 0;
        BettingResponse packet = new BettingResponse();
        // A missing key halts decoding: the counter stays put, so this check and every later one
        // fail and those fields keep their defaults.
        if (element.ContainsKey(iKeyCode)) packet.result = (OperationResult)element[iKeyCode++];
        if (element.ContainsKey(iKeyCode)) packet.message = (ErrorMessage)element[iKeyCode++];
        if (element.ContainsKey(iKeyCode)) packet.pos = (PlayerPosition)element[iKeyCode++];
        if (element.ContainsKey(iKeyCode)) packet.action = (BettingAction)element[iKeyCode++];
        if (element.ContainsKey(iKeyCode)) packet.bet = (long)element[iKeyCode++];
        if (element.ContainsKey(iKeyCode)) packet.afterGold = (long)element[iKeyCode++];
        if (element.ContainsKey(iKeyCode)) packet.isSideBetting = (bool)element[iKeyCode++];
        if (element.ContainsKey(iKeyCode)) packet.betLimit = (BettingLimit)element[iKeyCode++];
        if (element.ContainsKey(iKeyCode)) packet.totalBet = (long)element[iKeyCode++];
        if (element.ContainsKey(iKeyCode)) packet.callCost = (long)element[iKeyCode++];
        if (element.ContainsKey(iKeyCode)) packet.nextPos = (PlayerPosition)element[iKeyCode++];
        // If the count key is absent, actionList stays as the constructor left it and is not
        // replaced by an empty list.
        if (element.ContainsKey(iKeyCode))
        {
            packet.actionList = new List<BettingAction>();
            int actionListCount = (int)element[iKeyCode++];
            for (int actionListIdx = 0; actionListIdx < actionListCount; actionListIdx++)
            {
                // Keys inside the loop are not checked, so a count larger than the stored items
                // raises KeyNotFoundException.
                BettingAction actionElement = (BettingAction)element[iKeyCode++];
                packet.actionList.Add(actionElement);
            }

        }
        if (element.ContainsKey(iKeyCode)) packet.timelimit = (float)element[iKeyCode++];

        return packet;
    }
}
