/*
 * Flattens a StartSutdaGameResponse into sequential byte keys and rebuilds it. The order is the
 * total bet, then each player's position with a counted card list, then the time limit, then the
 * game event map as a count and key/value pairs. The nested counts tell GetResponse how many keys
 * each player and the event map occupy, so both methods must keep identical order.
 */
using System.Collections.Generic;


public static class StartSutdaGameResponseParameters
{
    public static Dictionary<byte, object> GetParameters(StartSutdaGameResponse packet)
    {
        byte iKeyCode = 0;
        Dictionary<byte, object> dict = new Dictionary<byte, object>();
        dict.Add(iKeyCode++, packet.totalBet);
        dict.Add(iKeyCode++, packet.playerCardDict.Count);
        foreach (KeyValuePair<PlayerPosition, List<Card>> entry_list in packet.playerCardDict)
        {
            dict.Add(iKeyCode++, entry_list.Key);
            dict.Add(iKeyCode++, entry_list.Value.Count);
            // Each player uses 2 + 3 × cards keys. Two players with two cards each fill keys 2–17,
            // putting timelimit at 18 and the event count at 19.
            foreach (Card entry_Card in entry_list.Value)
            {
                dict.Add(iKeyCode++, entry_Card.month);
                dict.Add(iKeyCode++, entry_Card.pattern);
                dict.Add(iKeyCode++, entry_Card.isOpened);
            }
        }
        dict.Add(iKeyCode++, packet.timelimit);
        dict.Add(iKeyCode++, packet.ingameEventDict.Count);
        foreach (KeyValuePair<GameEventKind, int> entry in packet.ingameEventDict)
        {
            dict.Add(iKeyCode++, entry.Key);
            dict.Add(iKeyCode++, entry.Value);
        }

        return dict;
    }

    public static StartSutdaGameResponse GetResponse(Dictionary<byte, object> element)
    {
        byte iKeyCode = 0;
        StartSutdaGameResponse packet = new StartSutdaGameResponse();
        if (element.ContainsKey(iKeyCode)) packet.totalBet = (long)element[iKeyCode++];
        if (element.ContainsKey(iKeyCode))
        {
            packet.playerCardDict = new Dictionary<PlayerPosition, List<Card>>();
            int entryListCount = (int)element[iKeyCode++];
            for (int entryListIdx = 0; entryListIdx < entryListCount; entryListIdx++)
            {
                PlayerPosition entryListKey = (PlayerPosition)element[iKeyCode++];
                List<Card> entryListValue = new List<Card>();
                int listElementCount = (int)element[iKeyCode++];
                for (int listElementIdx = 0; listElementIdx < listElementCount; listElementIdx++)
                {
                    Card element_Card = new Card 
                    {
                        month = (int)element[iKeyCode++],
                        pattern = (int)element[iKeyCode++],
                        isOpened = (bool)element[iKeyCode++]
                    };
                    entryListValue.Add(element_Card);
                }
                packet.playerCardDict.Add(entryListKey, entryListValue);
            }
        }
        if (element.ContainsKey(iKeyCode)) packet.timelimit = (float)element[iKeyCode++];
        // Unlike playerCardDict, the event map is always replaced, so it comes back empty rather
        // than untouched when its count key is missing.
        packet.ingameEventDict = new Dictionary<GameEventKind, int>();
        if (element.ContainsKey(iKeyCode))
        {
            int entryCount = (int)element[iKeyCode++];
            for (int entryIdx = 0; entryIdx < entryCount; entryIdx++)
            {
                // C# evaluates arguments left to right, so the event kind is read from the earlier
                // key and its value from the next. A repeated kind makes Add throw
                // ArgumentException.
                packet.ingameEventDict.Add((GameEventKind)(element[iKeyCode++]), (int)element[iKeyCode++]);
            }
        }

        return packet;
    }
}
