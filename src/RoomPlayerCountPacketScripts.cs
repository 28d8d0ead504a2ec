using System.Collections.Generic;

/// <summary>
/// 방별 플레이어 수의 요청 구조체를 Dictionary 형식으로 변환하기 위한 메소드를 모은 클래스
/// </summary>
/// <remarks>
/// 파일명 : RoomPlayerCountPacketScripts.cs
/// 설명 : 방별 접속자수 요청/응답을 네트워크 상으로 보냈다 받기 위한 클래스
/// </remarks>
public static class RoomPlayerCountRequestParameters
{
    /// <summary>
    /// 요청 구조체를 Dictionary의 형식으로 바꾸는 메소드
    /// </summary>
    /// <returns>Dictionary로 변환한 요청 구조체</returns>
    public static Dictionary<byte, object> GetParameters(RoomPlayerCountRequest packet)
    {
        byte p = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();

        parameters.Add(p++, packet.userId);

        return parameters;
    }

    /// <summary>
    /// Dictionary의 형식을 바탕으로 요청 구조체로 다시 캐스팅하는 메소드
    /// </summary>
    /// <returns>다시 캐스팅된 요청 구조체</returns>
    public static RoomPlayerCountRequest GetRequest(Dictionary<byte, object> element)
    {
        byte p = 0;
        RoomPlayerCountRequest request = new RoomPlayerCountRequest();

        if (element.ContainsKey(p))
        {
            request.userId = (int)element[p++];
        }

        return request;
    }
}

/// <summary>
/// 방별 플레이어 수의 응답 구조체를 Dictionary 형식으로 변환하기 위한 메소드를 모은 클래스
/// </summary>
/// <remarks>
/// 파일명 : RoomPlayerCountPacketScripts.cs
/// 설명 : 방별 접속자수 요청/응답을 네트워크 상으로 보냈다 받기 위한 클래스
/// </remarks>
public static class RoomPlayerCountResponseParameters
{
    /// <summary>
    /// 응답 구조체를 Dictionary의 형식으로 바꾸는 메소드
    /// </summary>
    /// <returns>Dictionary로 변환한 응답 구조체</returns>
    public static Dictionary<byte, object> GetParameters(RoomPlayerCountResponse packet)
    {
        // Layout: key 0 is the row count, key 1 the column count, then cells row by row from key
        // 2.
        byte p = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();

        // An empty array sends no keys at all, and the reader treats a missing key 0 as empty. A
        // null array throws here.
        if (packet.roomCntArr.Length == 0)
        {
            return parameters;
        }

        parameters.Add(p++, packet.roomCntArr.GetLength(0));
        parameters.Add(p++, packet.roomCntArr.GetLength(1));

        // Keys are bytes, so more than 254 cells would wrap p and Add would throw on a duplicate
        // key. For example, 3 rows by 4 columns uses keys 0 to 13.
        for (int i = 0; i < packet.roomCntArr.GetLength(0); i++)
        {
            for (int j = 0; j < packet.roomCntArr.GetLength(1); j++)
            {
                parameters.Add(p++, packet.roomCntArr[i, j]);
            }
        }

        return parameters;
    }

    /// <summary>
    /// Dictionary의 형식을 바탕으로 응답 구조체로 다시 캐스팅하는 메소드
    /// </summary>
    /// <returns>다시 캐스팅된 응답 구조체</returns>
    public static RoomPlayerCountResponse GetResponse(Dictionary<byte, object> element)
    {
        byte p = 0;
        RoomPlayerCountResponse response = new RoomPlayerCountResponse();
        // No keys means an empty 0 by 0 array rather than null.
        if (!element.ContainsKey(p))
        {
            response.roomCntArr = new int[0, 0];
            return response;
        }
        // If the column key is absent, the lookup throws.
        int row = (int)element[p++];
        int col = (int)element[p++];

        response.roomCntArr = new int[row, col];
        for (int i = 0; i < row; i++)
        {
            for (int j = 0; j < col; j++)
            {
                // Cell (i, j) is read from key 2 + i * col + j; a short set throws
                // KeyNotFoundException.
                response.roomCntArr[i, j] = (int)element[p++];
            }
        }
        return response;
    }
}
