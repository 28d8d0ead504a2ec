/*
 * Encodes and decodes the packet that reveals every player's cards by flattening a dictionary of
 * position to card list into sequential byte keys. The first-open position comes first, then a
 * player count, then for each player its position, a card count and three values per card. The
 * reader walks the same layout and uses each count to know how many keys follow.
 */
using UnityEngine;
using System.Collections.Generic;

public static class OpenCardAllResponseParameters
{
    public static Dictionary<byte, object> GetParameters(OpenCardAllResponse packet)
    {
        byte parameterIndex = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        // For example, two players with two cards each use keys 0 to 17, since 2 + 2 × (2 + 3 × 2)
        // = 18 entries. Byte keys allow at most 256 entries.
        parameters.Add(parameterIndex++, packet.firstOpenPos);
        parameters.Add(parameterIndex++, packet.playerGeneaologyDict.Count);
        foreach (KeyValuePair<PlayerPosition, List<Card>> pair in packet.playerGeneaologyDict)
        {
            parameters.Add(parameterIndex++, pair.Key);
            parameters.Add(parameterIndex++, pair.Value.Count);
            foreach (Card card in pair.Value)
            {
                parameters.Add(parameterIndex++, card.month);
                parameters.Add(parameterIndex++, card.pattern);
                parameters.Add(parameterIndex++, card.isOpened);
            }
        }
        return parameters;
    }

    public static OpenCardAllResponse GetResponse(Dictionary<byte, object> element)
    {
        byte parameterIndex = 0;
        OpenCardAllResponse packet = new OpenCardAllResponse();
        if (element.ContainsKey(parameterIndex))
        {
            packet.firstOpenPos = (PlayerPosition)element[parameterIndex++];
        }
        if (element.ContainsKey(parameterIndex))
        {
            packet.playerGeneaologyDict = new Dictionary<PlayerPosition, List<Card>>();
            int playerCount = (int)element[parameterIndex++];
            for (int i = 0; i < playerCount; i++)
            {
                PlayerPosition key = (PlayerPosition)element[parameterIndex++];
                List<Card> value = new List<Card>();
                int cardCount = (int)element[parameterIndex++];
                // Card keys are read without a ContainsKey check, so a card count larger than the
                // values actually present throws KeyNotFoundException.
                for (int j = 0; j < cardCount; j++)
                {
                    Card item = new Card
                    {
                        month = (int)element[parameterIndex++],
                        pattern = (int)element[parameterIndex++],
                        isOpened = (bool)element[parameterIndex++]
                    };
                    value.Add(item);
                }
                packet.playerGeneaologyDict.Add(key, value);
            }
        }
        return packet;
    }
}
