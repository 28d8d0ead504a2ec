using System;
using System.Collections.Generic;

/// <summary>
/// 로그인 요청 구조체를 Dictionary 형식으로 변환하기 위한 메소드를 모은 클래스
/// </summary>
/// <remarks>
/// 파일명 : LoginPacketScripts.cs
/// 설명 : 로그인 요청/응답을 네트워크 상으로 보냈다 받기 위한 클래스
/// </remarks>
public static class LoginRequestParameters
{
    /// <summary>
    /// 요청 구조체를 Dictionary의 형식으로 바꾸는 메소드
    /// </summary>
    /// <returns>Dictionary로 변환한 요청 구조체</returns>
    public static Dictionary<byte, object> GetParameters(LoginRequest packet)
    {
        // Key order here is the wire contract; GetRequest reads fields with the same running
        // index.
        byte p = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();

        parameters.Add(p++, packet.idType);
        parameters.Add(p++, packet.generalId);
        parameters.Add(p++, packet.authCode);
        parameters.Add(p++, packet.accessToken);
        parameters.Add(p++, packet.version);

        return parameters;
    }

    /// <summary>
    /// Dictionary의 형식을 바탕으로 요청 구조체로 다시 캐스팅하는 메소드
    /// </summary>
    /// <returns>다시 캐스팅된 요청 구조체</returns>
    public static LoginRequest GetRequest(Dictionary<byte, object> element)
    {
        // Reading stops filling fields at the first missing key, because p only advances on a hit
        // and every later check looks at that same key.
        byte p = 0;
        LoginRequest request = new LoginRequest();

        if (element.ContainsKey(p))
        {
            // The value must box an IdType or its exact underlying type, or the cast throws.
            request.idType = (IdType)element[p++];
        }
        if (element.ContainsKey(p))
        {
            request.generalId = (string)element[p++];
        }
        if (element.ContainsKey(p))
        {
            request.authCode = (string)element[p++];
        }
        if (element.ContainsKey(p))
        {
            request.accessToken = (string)element[p++];
        }
        if (element.ContainsKey(p))
        {
            request.version = (double)element[p++];
        }

        return request;
    }
}

/// <summary>
/// 로그인 응답 구조체를 Dictionary 형식으로 변환하기 위한 메소드를 모은 클래스
/// </summary>
/// <remarks>
/// 파일명 : LoginPacketScripts.cs
/// 설명 : 로그인 요청/응답을 네트워크 상으로 보냈다 받기 위한 클래스
/// </remarks>
public static class LoginResponseParameters
{
    /// <summary>
    /// 응답 구조체를 Dictionary의 형식으로 바꾸는 메소드
    /// </summary>
    /// <returns>Dictionary로 변환한 응답 구조체</returns>
    public static Dictionary<byte, object> GetParameters(LoginResponse packet)
    {
        // Six keys, 0 to 5, in this order; GetResponse relies on it.
        byte p = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();

        parameters.Add(p++, packet.result);
        parameters.Add(p++, packet.message);
        parameters.Add(p++, packet.serverMessage);
        // The time travels as text in DataFormat.DATETIME, since only the string is stored.
        parameters.Add(p++, packet.unblockTime.ToString(DataFormat.DATETIME, System.Globalization.CultureInfo.InvariantCulture));
        parameters.Add(p++, packet.userId);
        parameters.Add(p++, packet.picURL);

        return parameters;
    }

    /// <summary>
    /// Dictionary의 형식을 바탕으로 응답 구조체로 다시 캐스팅하는 메소드
    /// </summary>
    /// <returns>다시 캐스팅된 응답 구조체</returns>
    public static LoginResponse GetResponse(Dictionary<byte, object> element)
    {
        byte p = 0;
        LoginResponse response = new LoginResponse();

        if (element.ContainsKey(p))
        {
            response.result = (OperationResult)element[p++];
        }
        if (element.ContainsKey(p))
        {
            response.message = (ErrorMessage)element[p++];
        }
        if (element.ContainsKey(p))
        {
            response.serverMessage = (string)element[p++];
        }
        if (element.ContainsKey(p))
        {
            // Read in the exact format it was written in, whatever the culture.
            response.unblockTime = DateTime.ParseExact((string)element[p++], DataFormat.DATETIME, System.Globalization.CultureInfo.InvariantCulture);
        }
        if (element.ContainsKey(p))
        {
            response.userId = (int)element[p++];
        }
        if (element.ContainsKey(p))
        {
            response.picURL = (string)element[p++];
        }

        return response;
    }
}
