/*
 * Writes the operation result and the error message of a background report as keys 0 and 1, and
 * reads them back with each key optional.
 */
using UnityEngine;
using System.Collections.Generic;

public static class ReportBackgroundResponseParameters
{
    public static Dictionary<byte, object> GetParameters(ReportBackgroundResponse packet)
    {
        byte parameterIndex = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add(parameterIndex++, packet.result);
        parameters.Add(parameterIndex++, packet.message);
        return parameters;
    }

    public static ReportBackgroundResponse GetResponse(Dictionary<byte, object> element)
    {
        byte parameterIndex = 0;
        ReportBackgroundResponse packet = new ReportBackgroundResponse();
        if (element.ContainsKey(parameterIndex))
        {
            packet.result = (OperationResult)element[parameterIndex++];
        }
        // The message is read only if the result key was present, because a missing result leaves
        // the index at 0.
        if (element.ContainsKey(parameterIndex))
        {
            packet.message = (ErrorMessage)element[parameterIndex++];
        }
        return packet;
    }
}
