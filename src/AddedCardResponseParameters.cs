/*
 * Converts an AddedCardResponse to and from a byte-keyed dictionary of boxed values, numbering
 * keys from 0 in one fixed order that GetParameters writes and GetResponse reads back. The
 * position-to-card map goes in as its count followed by four keys per entry (position, month,
 * pattern, opened flag), so the two methods must always change together.
 */
using System.Collections.Generic;


public static class AddedCardResponseParameters
{
    public static Dictionary<byte, object> GetParameters(AddedCardResponse packet)
    {
        byte iKeyCode = 0;
        Dictionary<byte, object> dict = new Dictionary<byte, object>();
        dict.Add(iKeyCode++, packet.isFinalRound);
        dict.Add(iKeyCode++, packet.addedCardDict.Count);
        foreach (KeyValuePair<PlayerPosition, Card> entry_list in packet.addedCardDict)
        {
            dict.Add(iKeyCode++, entry_list.Key);
            dict.Add(iKeyCode++, entry_list.Value.month);
            dict.Add(iKeyCode++, entry_list.Value.pattern);
            dict.Add(iKeyCode++, entry_list.Value.isOpened);
        }
        // highestPos comes after the map. With two entries, keys 2–9 hold the cards and highestPos
        // takes key 10.
        dict.Add(iKeyCode++, packet.highestPos);

        return dict;
    }

    public static AddedCardResponse GetResponse(Dictionary<byte, object> element)
    {
        byte iKeyCode = 0;
        AddedCardResponse packet = new AddedCardResponse();
        // Each ContainsKey test checks the next expected key. Once a key is absent the counter
        // stops advancing, so every later check fails and those fields keep their defaults.
        if (element.ContainsKey(iKeyCode)) packet.isFinalRound = (bool)element[iKeyCode++];
        if (element.ContainsKey(iKeyCode))
        {
            packet.addedCardDict = new Dictionary<PlayerPosition, Card>();
            int entryListCount = (int)element[iKeyCode++];
            for (int entryListIdx = 0; entryListIdx < entryListCount; entryListIdx++)
            {
                PlayerPosition entryListKey = (PlayerPosition)element[iKeyCode++];
                Card entryListValue = new Card 
                {
                    month = (int)element[iKeyCode++],
                    pattern = (int)element[iKeyCode++],
                    isOpened = (bool)element[iKeyCode++]
                };
                // Keys inside the loop are read without checks, and a repeated position makes Add
                // throw ArgumentException.
                packet.addedCardDict.Add(entryListKey, entryListValue);
            }
        }
        if (element.ContainsKey(iKeyCode)) packet.highestPos = (PlayerPosition)element[iKeyCode++];

        return packet;
    }
}
