/*
 * Flattens a score response, including its nested arrays, into a dictionary keyed by consecutive
 * bytes and rebuilds it. Each array is written as its length followed by its elements, so the
 * reader knows how many keys to consume before the next field.
 */
using System.Collections.Generic;

public static class ScoreResponseParameters
{
    public static Dictionary<byte, object> GetParameters(ScoreResponse packet)
    {
        byte index = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add(index++, packet.result);
        parameters.Add(index++, packet.message);
        // Example: two scores holding one and two nicknames use keys 0–2 for the header, 3–6 for
        // the first score and 7–12 for the second, 13 keys in all. The byte counter limits a
        // packet to 256 keys; past 255 it wraps to 0 and Add throws on the duplicate key.
        parameters.Add(index++, packet.scoreArray.Length);
        foreach (SimpleScore score in packet.scoreArray)
        {
            parameters.Add(index++, score.gameTime.ToString(DataFormat.DATETIME));
            parameters.Add(index++, score.nsArray.Length);
            foreach (NickAndSum nickAndSum in score.nsArray)
            {
                parameters.Add(index++, nickAndSum.nickname);
                parameters.Add(index++, nickAndSum.sum);
            }
        }
        return parameters;
    }

    public static ScoreResponse GetResponse(Dictionary<byte, object> element)
    {
        byte index = 0;
        ScoreResponse response = new ScoreResponse();
        if (element.ContainsKey(index)) response.result = (OperationResult)element[index++];
        if (element.ContainsKey(index)) response.message = (ErrorMessage)element[index++];
        if (element.ContainsKey(index))
        {
            // Unlike the header fields, keys inside the arrays are read without ContainsKey, so a
            // map holding fewer entries than the counts promise throws KeyNotFoundException.
            int scoreCount = (int)element[index++];
            response.scoreArray = new SimpleScore[scoreCount];
            for (int i = 0; i < scoreCount; i++)
            {
                // gameTime travels as text and is parsed back with Convert.ToDateTime, which uses
                // the current culture, so the written format must be one that parse accepts.
                SimpleScore simpleScore = new SimpleScore
                {
                    gameTime = System.Convert.ToDateTime((string) element[index++])
                };
                int nickAndSumCount = (int)element[index++];
                simpleScore.nsArray = new NickAndSum[nickAndSumCount];
                for (int j = 0; j < nickAndSumCount; j++)
                {
                    NickAndSum nickAndSum = new NickAndSum
                    {
                        nickname = (string)element[index++],
                        sum = (long)element[index++],
                    };
                    simpleScore.nsArray[j] = nickAndSum;
                }

                response.scoreArray[i] = simpleScore;
            }
        }
        return response;
    }
}
