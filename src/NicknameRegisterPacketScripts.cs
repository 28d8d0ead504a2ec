using System.Collections.Generic;

/// <summary>
/// NicknameRegisterRequest 구조체의 값을 딕셔너리 형태로 다운 캐스팅하기 위한 메소드를 모아 놓은 클래스
/// </summary>
/// <remarks>
/// 파일명 : NicknameRegisterPacketScripts
/// 설명 : 구조체의 값을 캐스팅하는데 쓰이는 메소드를 모아 놓은 클래스
/// </remarks>
public static class NicknameRegisterRequestParameters
{
    /// <summary>
    /// 요청 구조체를 Dictionary의 형식으로 바꾸는 메소드
    /// </summary>
    /// <returns> Dictionary로 변환한 요청 구조체 다운캐스팅된 구조체</returns>
    public static Dictionary<byte, object> GetParameters(NicknameRegisterRequest packet)
    {
        // userId is key 0 and nickname is key 1; both ends must agree.
        byte p = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();

        parameters.Add(p++, packet.userId);
        parameters.Add(p++, packet.nickname);

        return parameters;
    }

    /// <summary>
    /// Dictionary의 형식을 바탕으로 요청 구조체로 다시 캐스팅하는 메소드
    /// </summary>
    /// <returns>다시 캐스팅된 요청 구조체</returns>
    public static NicknameRegisterRequest GetRequest(Dictionary<byte, object> element)
    {
        // If key 0 is absent, nickname is not read even when key 1 exists.
        byte p = 0;
        NicknameRegisterRequest request = new NicknameRegisterRequest();

        if (element.ContainsKey(p))
        {
            request.userId = (int)element[p++];
        }
        if (element.ContainsKey(p))
        {
            request.nickname = (string)element[p++];
        }

        return request;
    }
}

/// <summary>
/// 닉네임 등록 응답 구조체를 딕셔너리 형태로 다운 캐스팅하기 위한 메소드를 모아 놓은 클래스
/// </summary>
/// <remarks>
/// 파일명 : NicknameRegisterPacketScripts
/// 설명 : 구조체의 값을 캐스팅하는데 쓰이는 메소드를 모아 놓은 클래스
/// </remarks>
public static class NicknameRegisterResponseParameters
{
    /// <summary>
    /// 응답구조체를 Dictionary의 형식으로 바꾸는 메소드
    /// </summary>
    /// <returns>Dictionary 로 변환한 응답 구조체</returns>
    public static Dictionary<byte, object> GetParameters(NicknameRegisterResponse packet)
    {
        // result is key 0 and message is key 1, matching GetResponse.
        byte p = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();

        parameters.Add(p++, packet.result);
        parameters.Add(p++, packet.message);

        return parameters;
    }

    /// <summary>
    /// Dictionary의 형식을 바탕으로 응답 구조체로 다시 캐스팅하는 메소드
    /// </summary>
    /// <returns>다시 캐스팅된 응답 구조체</returns>
    public static NicknameRegisterResponse GetResponse(Dictionary<byte, object> element)
    {
        byte p = 0;
        NicknameRegisterResponse response = new NicknameRegisterResponse();

        // Missing keys leave result and message at their enum defaults.
        if (element.ContainsKey(p))
        {
            response.result = (OperationResult)element[p++];
        }
        if (element.ContainsKey(p))
        {
            response.message = (ErrorMessage)element[p++];
        }

        return response;
    }
}
