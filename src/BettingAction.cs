/// <summary>
/// Betting actions numbered 0 to 6, with NONE first.
/// </summary>
public enum BettingAction
{
    NONE = 0,
    HALF = 1,
    CALL = 2,
    PING = 3,
    DOUBLE = 4,
    DIE = 5,
    CHECK = 6,
}
