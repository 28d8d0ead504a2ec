using System.Text;

/// <summary>
/// Asks whether the user may watch an ad for a reward.
/// </summary>
public struct AllowAdsRewardRequest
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

        sb.AppendFormat("<AllowAdsRewardRequest>\n");
        sb.AppendFormat("userId : {0}\n", userId);

        return sb.ToString();
    }
}
