/// <summary>
/// Six item kinds numbered 0 to 5, FREE_DIA through DOUBLE_TALISMAN.
/// </summary>
public enum ItemKind
{
    FREE_DIA = 0,
    DIA = 1,
    GOLD = 2,
    SCORE_RESET = 3,
    NICKNAME_CHANGE = 4,
    DOUBLE_TALISMAN = 5,
}
