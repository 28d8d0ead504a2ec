using System.Text;

/// <summary>
/// Asks for the current game event schedule.
/// </summary>
public struct GameEventInfoRequest
{
    // 유저 고유 번호
    public int userId;

    /// <summary>
    /// 서버에서 들어온 요청을 콘솔에 출력하는 함수
    /// </summary>
    /// <returns>구조체 멤버들의 값</returns>
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("<GameEventInfoRequest>\n");
        sb.AppendFormat("userId : {0}\n", userId);

        return sb.ToString();
    }
}
