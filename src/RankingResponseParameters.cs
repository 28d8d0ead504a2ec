/*
 * Serializes a ranking list to byte keys and back. The result, the error message, the kind and the
 * caller's own rank take keys 0 to 3, followed by the array length and four values per ranked
 * entry. The reader allocates the array from that length and fills it by position, so entry order
 * is kept.
 */
using UnityEngine;
using System.Collections.Generic;

public static class RankingResponseParameters
{
    public static Dictionary<byte, object> GetParameters(RankingResponse packet)
    {
        byte parameterIndex = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add(parameterIndex++, packet.result);
        parameters.Add(parameterIndex++, packet.message);
        parameters.Add(parameterIndex++, packet.kind);
        parameters.Add(parameterIndex++, packet.myRank);
        // Reading rankArray.Length needs a non-null array. With 62 entries the last key is 5 + 4 ×
        // 62 − 1 = 252, and a 63rd entry would need keys past 255.
        parameters.Add(parameterIndex++, packet.rankArray.Length);
        foreach (RankInfo rankInfo in packet.rankArray)
        {
            parameters.Add(parameterIndex++, rankInfo.illustNum);
            parameters.Add(parameterIndex++, rankInfo.picURL);
            parameters.Add(parameterIndex++, rankInfo.nickname);
            parameters.Add(parameterIndex++, rankInfo.rankData);
        }
        return parameters;
    }

    public static RankingResponse GetResponse(Dictionary<byte, object> element)
    {
        byte parameterIndex = 0;
        RankingResponse packet = new RankingResponse();
        if (element.ContainsKey(parameterIndex))
        {
            packet.result = (OperationResult)element[parameterIndex++];
        }
        if (element.ContainsKey(parameterIndex))
        {
            packet.message = (ErrorMessage)element[parameterIndex++];
        }
        if (element.ContainsKey(parameterIndex))
        {
            packet.kind = (RankingKind)element[parameterIndex++];
        }
        if (element.ContainsKey(parameterIndex))
        {
            packet.myRank = (int)element[parameterIndex++];
        }
        if (element.ContainsKey(parameterIndex))
        {
            // A count of zero gives an empty array. Entry keys are read without a check, so a
            // dictionary that is too short throws KeyNotFoundException partway through.
            int rankCount = (int)element[parameterIndex++];
            packet.rankArray = new RankInfo[rankCount];
            for (int i = 0; i < rankCount; i++)
            {
                RankInfo rankInfo = new RankInfo();
                rankInfo.illustNum = (int)element[parameterIndex++];
                rankInfo.picURL = (string)element[parameterIndex++];
                rankInfo.nickname = (string)element[parameterIndex++];
                rankInfo.rankData = (long)element[parameterIndex++];
                packet.rankArray[i] = rankInfo;
            }
        }
        return packet;
    }
}
