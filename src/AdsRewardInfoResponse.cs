using System;
using System.Text;

/// <summary>
/// rewardTime is the earliest moment another ad reward can be given.
/// </summary>
public struct AdsRewardInfoResponse
{
    // 성공 여부
    public OperationResult result;

    // result가 DebugMessage 값일 때만 사용
    public ErrorMessage message;

    // 광고 보고 보상 비율
    public int rewardCnt;

    // 광고 보고 보상 시간(다음 보상 가능 시간)
    public DateTime rewardTime;

    /// <summary>
    /// 서버에서 들어온 응답을 콘솔에 출력하는 함수
    /// </summary>
    /// <returns>구조체 멤버들의 값</returns>
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("<AdsRewardInfoResponse>\n");
        sb.AppendFormat("result : {0}\n", result);
        sb.AppendFormat("message : {0}\n", message);
        sb.AppendFormat("rewardCnt : {0}\n", rewardCnt);
        sb.AppendFormat("rewardTime : {0}\n", rewardTime);

        return sb.ToString();
    }
}
