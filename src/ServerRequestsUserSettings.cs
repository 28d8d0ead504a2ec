/*
 * Converts the UserSettingChange, NicknameChange and ScoreReset request and response packets to
 * and from dictionaries keyed by consecutive bytes from 0. Each writer adds fields in a fixed
 * order, and the matching reader walks the same keys. The reader checks each key with ContainsKey
 * and advances only on a hit, so a truncated map fills a prefix of the fields and leaves the rest
 * at their defaults. All three responses share the same two-key layout of result and message.
 */
using System.Collections.Generic;

public static class UserSettingChangeRequestParameters
{
    public static Dictionary<byte, object> GetParameters(UserSettingChangeRequest packet)
    {
        byte index = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add(index++, packet.userId);
        // setType and poType are boxed as their enum types. The reader unboxes them with enum
        // casts, which succeed for a value boxed as that enum or as its underlying integral type
        // and throw InvalidCastException otherwise.
        parameters.Add(index++, packet.setType);
        parameters.Add(index++, packet.poType);
        parameters.Add(index++, packet.num);
        return parameters;
    }

    public static UserSettingChangeRequest GetRequest(Dictionary<byte, object> element)
    {
        byte index = 0;
        UserSettingChangeRequest request = new UserSettingChangeRequest();
        if (element.ContainsKey(index)) request.userId = (int)element[index++];
        // Example: a map with only keys 0 and 1 sets userId and setType. At key 2 the lookup fails
        // and index stays 2, so poType and num both keep their defaults.
        if (element.ContainsKey(index)) request.setType = (UserSettingType)element[index++];
        if (element.ContainsKey(index)) request.poType = (PortraitType)element[index++];
        if (element.ContainsKey(index)) request.num = (int)element[index++];
        return request;
    }
}

public static class UserSettingChangeResponseParameters
{
    public static Dictionary<byte, object> GetParameters(UserSettingChangeResponse packet)
    {
        byte index = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add(index++, packet.result);
        parameters.Add(index++, packet.message);
        return parameters;
    }

    public static UserSettingChangeResponse GetResponse(Dictionary<byte, object> element)
    {
        byte index = 0;
        UserSettingChangeResponse response = new UserSettingChangeResponse();
        if (element.ContainsKey(index)) response.result = (OperationResult)element[index++];
        if (element.ContainsKey(index)) response.message = (ErrorMessage)element[index++];
        return response;
    }
}

public static class NicknameChangeRequestParameters
{
    public static Dictionary<byte, object> GetParameters(NicknameChangeRequest packet)
    {
        byte index = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add(index++, packet.userId);
        // nickname is stored as the string itself, including null, which Dictionary.Add accepts as
        // a value.
        parameters.Add(index++, packet.nickname);
        return parameters;
    }

    public static NicknameChangeRequest GetRequest(Dictionary<byte, object> element)
    {
        byte index = 0;
        NicknameChangeRequest request = new NicknameChangeRequest();
        if (element.ContainsKey(index)) request.userId = (int)element[index++];
        // A stored null nickname reads back as null, because a string cast of null does not throw.
        if (element.ContainsKey(index)) request.nickname = (string)element[index++];
        return request;
    }
}

public static class NicknameChangeResponseParameters
{
    public static Dictionary<byte, object> GetParameters(NicknameChangeResponse packet)
    {
        byte index = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add(index++, packet.result);
        parameters.Add(index++, packet.message);
        return parameters;
    }

    public static NicknameChangeResponse GetResponse(Dictionary<byte, object> element)
    {
        byte index = 0;
        NicknameChangeResponse response = new NicknameChangeResponse();
        // This is the same layout as UserSettingChangeResponse, so a map produced by either writer
        // is accepted by the other reader.
        if (element.ContainsKey(index)) response.result = (OperationResult)element[index++];
        if (element.ContainsKey(index)) response.message = (ErrorMessage)element[index++];
        return response;
    }
}

public static class ScoreResetRequestParameters
{
    public static Dictionary<byte, object> GetParameters(ScoreResetRequest packet)
    {
        byte index = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add(index++, packet.userId);
        return parameters;
    }

    public static ScoreResetRequest GetRequest(Dictionary<byte, object> element)
    {
        byte index = 0;
        ScoreResetRequest request = new ScoreResetRequest();
        // userId is the only key; a map without key 0 gives a request whose userId keeps its
        // default.
        if (element.ContainsKey(index)) request.userId = (int)element[index++];
        return request;
    }
}

public static class ScoreResetResponseParameters
{
    public static Dictionary<byte, object> GetParameters(ScoreResetResponse packet)
    {
        byte index = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add(index++, packet.result);
        parameters.Add(index++, packet.message);
        return parameters;
    }

    public static ScoreResetResponse GetResponse(Dictionary<byte, object> element)
    {
        byte index = 0;
        ScoreResetResponse response = new ScoreResetResponse();
        if (element.ContainsKey(index)) response.result = (OperationResult)element[index++];
        if (element.ContainsKey(index)) response.message = (ErrorMessage)element[index++];
        return response;
    }
}
