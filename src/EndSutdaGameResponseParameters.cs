/*
 * Flattens an end-of-game result packet into a dictionary of boxed values with byte keys and
 * rebuilds it, handing out keys in strict order from 0. The score dictionary goes first, as a
 * count followed by six values per entry, and six single fields follow it. The reader must take
 * values in exactly the order the writer adds them, so changing, adding or reordering a field on
 * one side alone shifts every later key.
 */
using UnityEngine;
using System.Collections.Generic;

public static class EndSutdaGameResponseParameters
{
    public static Dictionary<byte, object> GetParameters(EndSutdaGameResponse packet)
    {
        // The byte counter is both the key and the position. With n score entries the trailing
        // fields start at key 1 + 6n, so two entries put firstPos at key 13. Byte keys allow at
        // most 256 entries, which limits the score dictionary to 41 entries.
        byte parameterIndex = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add(parameterIndex++, packet.scoreInfoDict.Count);
        foreach (KeyValuePair<PlayerPosition, ScoreInfo> element in packet.scoreInfoDict)
        {
            parameters.Add(parameterIndex++, element.Key);
            parameters.Add(parameterIndex++, element.Value.nickname);
            parameters.Add(parameterIndex++, element.Value.jokboStr);
            parameters.Add(parameterIndex++, element.Value.sum);
            parameters.Add(parameterIndex++, element.Value.afterGold);
            parameters.Add(parameterIndex++, element.Value.hasLeft);
        }
        parameters.Add(parameterIndex++, packet.firstPos);
        parameters.Add(parameterIndex++, packet.usedTalisman);
        parameters.Add(parameterIndex++, packet.jackpot1Prize);
        parameters.Add(parameterIndex++, packet.rematch);
        parameters.Add(parameterIndex++, packet.rematchTimeLimit);
        parameters.Add(parameterIndex++, packet.halfTotalBet);
        return parameters;
    }

    public static EndSutdaGameResponse GetResponse(Dictionary<byte, object> element)
    {
        byte parameterIndex = 0;
        EndSutdaGameResponse packet = new EndSutdaGameResponse();
        // Only the count key is checked. The keys inside each entry are read directly, so a
        // dictionary that ends partway through an entry throws KeyNotFoundException, and a boxed
        // value of another type throws InvalidCastException on unboxing.
        if (element.ContainsKey(parameterIndex))
        {
            packet.scoreInfoDict = new Dictionary<PlayerPosition, ScoreInfo>();
            int count = (int)element[parameterIndex++];
            for (int i = 0; i < count; i++)
            {
                PlayerPosition key = (PlayerPosition)element[parameterIndex++];
                ScoreInfo value = new ScoreInfo
                {
                    nickname = (string)element[parameterIndex++],
                    jokboStr = (string)element[parameterIndex++],
                    sum = (long)element[parameterIndex++],
                    afterGold = (long)element[parameterIndex++],
                    hasLeft = (bool)element[parameterIndex++]
                };
                packet.scoreInfoDict.Add(key, value);
            }
        }
        // When a key is missing the index does not advance, so every later check tests the same
        // key and the remaining fields keep their default values.
        if (element.ContainsKey(parameterIndex))
        {
            packet.firstPos = (PlayerPosition)element[parameterIndex++];
        }
        if (element.ContainsKey(parameterIndex))
        {
            packet.usedTalisman = (bool)element[parameterIndex++];
        }
        if (element.ContainsKey(parameterIndex))
        {
            packet.jackpot1Prize = (long)element[parameterIndex++];
        }
        if (element.ContainsKey(parameterIndex))
        {
            packet.rematch = (RematchState)element[parameterIndex++];
        }
        if (element.ContainsKey(parameterIndex))
        {
            packet.rematchTimeLimit = (float)element[parameterIndex++];
        }
        if (element.ContainsKey(parameterIndex))
        {
            packet.halfTotalBet = (long)element[parameterIndex++];
        }
        return packet;
    }
}
