/// <summary>
/// NONE is 0, so an unset BettingLimit means no limit.
/// </summary>
public enum BettingLimit
{
    NONE = 0,           // 제한 없음
    GAME = 1,           // 한판 제한
    DAY = 2,            // 일일 제한
}
