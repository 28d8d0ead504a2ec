/*
 * Flattens a SelectGenealogyRequest into byte-keyed parameters and rebuilds it by reading the keys
 * back in the same order. The layout is the room id, the position, then the card list as a count
 * followed by three keys per card.
 */
using System.Collections.Generic;


public static class SelectGenealogyRequestParameters
{
    public static Dictionary<byte, object> GetParameters(SelectGenealogyRequest packet)
    {
        byte iKeyCode = 0;
        Dictionary<byte, object> dict = new Dictionary<byte, object>();
        dict.Add(iKeyCode++, packet.roomId);
        dict.Add(iKeyCode++, packet.pos);
        // Keys are bytes, so the packet fits only while 3 + 3 × count stays at most 256. Two cards
        // use keys 0–8, with the count at key 2.
        dict.Add(iKeyCode++, packet.cardList.Count);
        foreach (Card element in packet.cardList)
        {
            dict.Add(iKeyCode++, element.month);
            dict.Add(iKeyCode++, element.pattern);
            dict.Add(iKeyCode++, element.isOpened);
        }

        return dict;
    }

    public static SelectGenealogyRequest GetRequest(Dictionary<byte, object> element)
    {
        byte iKeyCode = 0;
        SelectGenealogyRequest packet = new SelectGenealogyRequest();
        if (element.ContainsKey(iKeyCode)) packet.roomId = (int)element[iKeyCode++];
        if (element.ContainsKey(iKeyCode)) packet.pos = (PlayerPosition)element[iKeyCode++];
        if (element.ContainsKey(iKeyCode))
        {
            packet.cardList = new List<Card>();
            // A fresh list replaces the existing one only when the count key exists. Card keys
            // inside the loop are read without checks.
            int cardListCount = (int)element[iKeyCode++];
            for (int cardListIdx = 0; cardListIdx < cardListCount; cardListIdx++)
            {
                Card cardListElement = new Card 
                {
                    month = (int)element[iKeyCode++],
                    pattern = (int)element[iKeyCode++],
                    isOpened = (bool)element[iKeyCode++]
                };
                packet.cardList.Add(cardListElement);
            }

        }

        return packet;
    }
}
