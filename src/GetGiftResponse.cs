using System.Text;

/// <summary>
/// Reply to a gift claim; message is meant to be read only when result is DebugMessage.
/// </summary>
public struct GetGiftResponse
{
    // 성공 여부
    public OperationResult result;

    // result가 DebugMessage 값일 때만 사용
    public ErrorMessage message;

    // 선물 종류 배열. GameConstants 참조
    public int[] giftNoArray;

    /// <summary>
    /// 서버에서 들어온 응답을 콘솔에 출력하는 함수
    /// </summary>
    /// <returns>구조체 멤버들의 값</returns>
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("<GetGiftResponse>\n");
        sb.AppendFormat("result : {0}\n", result);
        sb.AppendFormat("message : {0}\n", message);
        // A failure reply may carry no giftNoArray at all.
        foreach (int item in giftNoArray ?? new int[0])
        {
            sb.AppendFormat("{0} ", item);
        }
        sb.AppendFormat("\n");

        return sb.ToString();
    }
}
