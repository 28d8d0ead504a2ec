using System.Text;

/// <summary>
/// Redeems a coupon; couponCode is printed as is, and null prints empty.
/// </summary>
public struct UseCouponRequest
{
    // 유저 고유 번호
    public int userId;

    // 쿠폰 코드
    public string couponCode;

    /// <summary>
    /// 서버에서 들어온 요청을 콘솔에 출력하는 함수
    /// </summary>
    /// <returns>구조체 멤버들의 값</returns>
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("<UseCouponRequest>\n");
        sb.AppendFormat("userId : {0}\n", userId);
        sb.AppendFormat("couponCode : {0}\n", couponCode);

        return sb.ToString();
    }
}
