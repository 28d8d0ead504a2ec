using System.Collections.Generic;

/// <summary>
/// 유저 정보 요청 구조체를 Dictionary 형식으로 변환하기 위한 메소드를 모은 클래스
/// </summary>
/// <remarks>
/// 파일명 : UserInfoPacketScripts.cs
/// 설명 : 유저 정보 요청/응답을 네트워크 상으로 보냈다 받기 위한 클래스
/// </remarks>
public static class UserInfoRequestParameters
{
    /// <summary>
    /// 요청 구조체를 Dictionary의 형식으로 바꾸는 메소드
    /// </summary>
    /// <returns>Dictionary로 변환한 요청 구조체</returns>
    public static Dictionary<byte, object> GetParameters(UserInfoRequest packet)
    {
        // Only userId is sent, at key 0.
        byte p = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();

        parameters.Add(p++, packet.userId);

        return parameters;
    }

    /// <summary>
    /// Dictionary의 형식을 바탕으로 요청 구조체로 다시 캐스팅하는 메소드
    /// </summary>
    /// <returns>다시 캐스팅된 요청 구조체</returns>
    public static UserInfoRequest GetRequest(Dictionary<byte, object> element)
    {
        byte p = 0;
        UserInfoRequest request = new UserInfoRequest();

        if (element.ContainsKey(p))
        {
            request.userId = (int)element[p++];
        }

        return request;
    }
}

/// <summary>
/// 유저 정보 응답 구조체를 Dictionary 형식으로 변환하기 위한 메소드를 모은 클래스
/// </summary>
/// <remarks>
/// 파일명 : UserInfoPacketScripts.cs
/// 설명 : 유저 정보 요청/응답을 네트워크 상으로 보냈다 받기 위한 클래스
/// </remarks>
public static class UserInfoResponseParameters
{
    /// <summary>
    /// 응답 구조체를 Dictionary의 형식으로 바꾸는 메소드
    /// </summary>
    /// <returns>Dictionary로 변환한 응답 구조체</returns>
    public static Dictionary<byte, object> GetParameters(UserInfoResponse packet)
    {
        // Nineteen keys, 0 to 18, in this fixed order; adding or moving a field shifts every later
        // key, so both methods must change together.
        byte p = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();

        parameters.Add(p++, packet.result);
        parameters.Add(p++, packet.message);
        parameters.Add(p++, packet.roomId);
        parameters.Add(p++, packet.nickname);
        parameters.Add(p++, packet.gold);
        parameters.Add(p++, packet.dia);
        parameters.Add(p++, packet.lossGold);
        parameters.Add(p++, packet.bestOwnGold);
        parameters.Add(p++, packet.bestWinGold);
        parameters.Add(p++, packet.winCnt);
        parameters.Add(p++, packet.defeatCnt);
        parameters.Add(p++, packet.nickChangeCnt);
        parameters.Add(p++, packet.scoreResetCnt);
        parameters.Add(p++, packet.freeChargeCnt);
        parameters.Add(p++, packet.doubleTalismanCnt);
        parameters.Add(p++, packet.poType);
        parameters.Add(p++, packet.illustNum);
        parameters.Add(p++, packet.voiceNum);
        parameters.Add(p++, packet.cardNum);

        return parameters;
    }

    /// <summary>
    /// Dictionary의 형식을 바탕으로 응답 구조체로 다시 캐스팅하는 메소드
    /// </summary>
    /// <returns>다시 캐스팅된 응답 구조체</returns>
    public static UserInfoResponse GetResponse(Dictionary<byte, object> element)
    {
        byte p = 0;
        UserInfoResponse response = new UserInfoResponse();

        // Each cast must match the boxed type exactly: gold, lossGold, bestOwnGold and bestWinGold
        // are long and most others are int, or unboxing throws.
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
            response.roomId = (int)element[p++];
        }
        if (element.ContainsKey(p))
        {
            response.nickname = (string)element[p++];
        }
        // A gap at any key stops filling all later fields, which keep their defaults.
        if (element.ContainsKey(p))
        {
            response.gold = (long)element[p++];
        }
        if (element.ContainsKey(p))
        {
            response.dia = (int)element[p++];
        }
        if (element.ContainsKey(p))
        {
            response.lossGold = (long)element[p++];
        }
        if (element.ContainsKey(p))
        {
            response.bestOwnGold = (long)element[p++];
        }
        if (element.ContainsKey(p))
        {
            response.bestWinGold = (long)element[p++];
        }
        if (element.ContainsKey(p))
        {
            response.winCnt = (int)element[p++];
        }
        if (element.ContainsKey(p))
        {
            response.defeatCnt = (int)element[p++];
        }
        if (element.ContainsKey(p))
        {
            response.nickChangeCnt = (int)element[p++];
        }
        if (element.ContainsKey(p))
        {
            response.scoreResetCnt = (int)element[p++];
        }
        if (element.ContainsKey(p))
        {
            response.freeChargeCnt = (int)element[p++];
        }
        if (element.ContainsKey(p))
        {
            response.doubleTalismanCnt = (int)element[p++];
        }
        if (element.ContainsKey(p))
        {
            // Requires a boxed PortraitType or its underlying type.
            response.poType = (PortraitType)element[p++];
        }
        if (element.ContainsKey(p))
        {
            response.illustNum = (int)element[p++];
        }
        if (element.ContainsKey(p))
        {
            response.voiceNum = (int)element[p++];
        }
        if (element.ContainsKey(p))
        {
            response.cardNum = (int)element[p++];
        }

        return response;
    }
}
