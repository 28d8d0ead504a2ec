using System.Collections.Generic;

/// <summary>
/// LoginMessageRequest 구조체의 값을 Dictionary 구조로 다운 캐스팅하기 위한 메소드를 모아 놓은 클래스
/// </summary>
/// <remarks>
/// 파일명 : LoginMessagePacketScripts.cs
/// 설명 : 구조체의 값을 캐스팅하는데 쓰이는 메소드를 모아 놓은 클래스
/// </remarks>
public static class LoginMessageRequestParameters
{
    /// <summary>
    /// 요청 구조체를 Dictionary의 형식으로 바꾸는 메소드
    /// </summary>
    /// <returns>Dictionary로 변환한 요청 구조체</returns>
    public static Dictionary<byte, object> GetParameters(LoginMessageRequest packet)
    {
        // Keys are numbered 0, 1, 2 in Add order; GetRequest must read fields in that same order.
        byte p = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();

        parameters.Add(p++, packet.version);

        return parameters;
    }

    /// <summary>
    /// Dictionary의 형식을 바탕으로 요청 구조체로 다시 캐스팅하는 메소드
    /// </summary>
    /// <returns>다시 캐스팅된 요청 구조체</returns>
    public static LoginMessageRequest GetRequest(Dictionary<byte, object> element)
    {
        // A missing key 0 leaves version at its default of 0.
        byte p = 0;
        LoginMessageRequest request = new LoginMessageRequest();

        if (element.ContainsKey(p))
        {
            // The stored object must be a boxed double; another numeric type throws on unboxing.
            request.version = (double)element[p++];
        }

        return request;
    }
}

/// <summary>
/// 로그인 메시지 응답 구조체를 Dictionary 형식으로 변환하기 위한 메소드를 모은 클래스
/// </summary>
/// <remarks>
/// 파일명 : LoginMessagePacketScripts.cs
/// 설명 : 서버 메시지를 네트워크 상으로 보냈다 받기 위한 클래스
/// </remarks>
public static class LoginMessageResponseParameters
{
    /// <summary>
    /// 응답 구조체를 Dictionary의 형식으로 바꾸는 메소드
    /// </summary>
    /// <returns>Dictionary로 변환한 응답 구조체</returns>
    public static Dictionary<byte, object> GetParameters(LoginMessageResponse packet)
    {
        // The server message goes in at key 0; the reader expects a string there.
        byte p = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();

        parameters.Add(p++, packet.serverMessage);

        return parameters;
    }

    /// <summary>
    /// Dictionary의 형식을 바탕으로 응답 구조체로 다시 캐스팅하는 메소드
    /// </summary>
    /// <returns>다시 캐스팅된 응답 구조체</returns>
    public static LoginMessageResponse GetResponse(Dictionary<byte, object> element)
    {
        byte p = 0;
        LoginMessageResponse response = new LoginMessageResponse();

        if (element.ContainsKey(p))
        {
            // A missing key leaves serverMessage null.
            response.serverMessage = (string)element[p++];
        }

        return response;
    }
}
