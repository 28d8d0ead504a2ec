/// <summary>
/// Rematch states NONE, TIE and FOUR_NINE, numbered 0 to 2.
/// </summary>
public enum RematchState
{
    NONE = 0,
    TIE = 1,                // 무승부
    FOUR_NINE = 2           // 멍텅구리
}
