/// <summary>
/// Six gift sources numbered 0 to 5, MANAGER through REWARD.
/// </summary>
public enum GiftKind
{
    MANAGER = 0,
    EVENT = 1,
    ATTEND = 2,
    INVITE_FRIEND = 3,
    COUPON = 4,
    REWARD = 5
}
