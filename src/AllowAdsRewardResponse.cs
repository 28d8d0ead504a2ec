using System.Text;

/// <summary>
/// Permission reply; message matters only for DebugMessage.
/// </summary>
public struct AllowAdsRewardResponse
{
    // 성공 여부
    public OperationResult result;

    // result가 DebugMessage 값일 때만 사용
    public ErrorMessage message;

    /// <summary>
    /// 서버에서 들어온 응답을 콘솔에 출력하는 함수
    /// </summary>
    /// <returns>구조체 멤버들의 값</returns>
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("<AllowAdsRewardResponse>\n");
        sb.AppendFormat("result : {0}\n", result);
        sb.AppendFormat("message : {0}\n", message);

        return sb.ToString();
    }
}
