using System.Text;

/// <summary>
/// Request to claim gifts; each entry of giftNoArray is a gift number listed in GameConstants.
/// </summary>
public struct GetGiftRequest
{
    // 유저 고유 번호
    public int userId;

    // 선물 종류 배열. GameConstants 참조
    public int[] giftNoArray;

    /// <summary>
    /// 서버에서 들어온 요청을 콘솔에 출력하는 함수
    /// </summary>
    /// <returns>구조체 멤버들의 값</returns>
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("<GetGiftRequest>\n");
        sb.AppendFormat("userId : {0}\n", userId);
        // A request read without its array has a null giftNoArray, printed as none.
        foreach (int item in giftNoArray ?? new int[0])
        {
            sb.AppendFormat("{0} ", item);
        }
        sb.AppendFormat("\n");

        return sb.ToString();
    }
}
