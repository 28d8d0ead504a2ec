public enum RankingKind
{
    /// <summary>
    /// NONE is 0 and the default, and the ranking kinds start at 1.
    /// </summary>
    NONE = 0,
    HOOLA_CNT = 1,      // 후라 횟수
    BEST_OWN_GOLD = 2,  // 랭킹 소지
    BEST_WIN_GOLD = 3   // 최고승리
}
