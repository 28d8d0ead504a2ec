/*
 * Packs the packet that starts a rematch round into sequential byte keys and unpacks it in the
 * same order. The card dictionary comes first, as a player count and then, for each player, a
 * position, a card count and three values per card. The first position follows, then a count of
 * betting actions with one key each, then the time limit. The reader uses each stored count to
 * know how many keys to take before it moves on.
 */
using UnityEngine;
using System.Collections.Generic;

public static class StartRematchGameResponseParameters
{
    public static Dictionary<byte, object> GetParameters(StartRematchGameResponse packet)
    {
        byte parameterIndex = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add(parameterIndex++, packet.playerCardDict.Count);
        foreach (KeyValuePair<PlayerPosition, List<Card>> element in packet.playerCardDict)
        {
            parameters.Add(parameterIndex++, element.Key);
            parameters.Add(parameterIndex++, element.Value.Count);
            foreach (Card card in element.Value)
            {
                parameters.Add(parameterIndex++, card.month);
                parameters.Add(parameterIndex++, card.pattern);
                parameters.Add(parameterIndex++, card.isOpened);
            }
        }
        // The index carries on from the card section, so with three players holding two cards
        // each, firstPos sits at key 1 + 3 × (2 + 6) = 25.
        parameters.Add(parameterIndex++, packet.firstPos);
        parameters.Add(parameterIndex++, packet.actionList.Count);
        foreach (BettingAction element in packet.actionList)
        {
            // Each action is stored as a single boxed value and must unbox back to BettingAction
            // in the reader.
            parameters.Add(parameterIndex++, element);
        }
        parameters.Add(parameterIndex++, packet.timelimit);
        return parameters;
    }

    public static StartRematchGameResponse GetResponse(Dictionary<byte, object> element)
    {
        byte parameterIndex = 0;
        StartRematchGameResponse packet = new StartRematchGameResponse();
        if (element.ContainsKey(parameterIndex))
        {
            packet.playerCardDict = new Dictionary<PlayerPosition, List<Card>>();
            int count = (int)element[parameterIndex++];
            for (int i = 0; i < count; i++)
            {
                PlayerPosition key = (PlayerPosition)element[parameterIndex++];
                List<Card> value = new List<Card>();
                int cardCount = (int)element[parameterIndex++];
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
                packet.playerCardDict.Add(key, value);
            }
        }
        if (element.ContainsKey(parameterIndex))
        {
            packet.firstPos = (PlayerPosition)element[parameterIndex++];
        }
        // Both loops read without ContainsKey, so each count must match the keys that follow it. A
        // missing action key throws KeyNotFoundException instead of leaving a default.
        if (element.ContainsKey(parameterIndex))
        {
            packet.actionList = new List<BettingAction>();
            int count = (int)element[parameterIndex++];
            for (int i = 0; i < count; i++)
            {
                BettingAction item = (BettingAction)element[parameterIndex++];
                packet.actionList.Add(item);
            }
        }
        if (element.ContainsKey(parameterIndex))
        {
            packet.timelimit = (float)element[parameterIndex++];
        }
        return packet;
    }
}
