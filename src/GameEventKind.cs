/// <summary>
/// CAFE is 0, so a GameEventKind field left at its default reads as CAFE.
/// </summary>
public enum GameEventKind
{
    CAFE = 0,           // 카페(오너)
    OPEN = 1,           // 개벽
    BONUS_DIA = 2,      // 보너스 다이아
    JACKPOT2 = 3,       // 잭팟2
    JANGSA = 4          // 장사
}
