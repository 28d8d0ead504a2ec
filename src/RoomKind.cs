public enum RoomKind
{
    /// <summary>
    /// PRACTICE is 0 and the default. ROOM1 to ROOM9 keep values equal to their number.
    /// </summary>
    PRACTICE = 0,       // 연습장
    ROOM1 = 1,          // 가족
    ROOM2 = 2,          // 친구
    ROOM3 = 3,          // 연인
    ROOM4 = 4,          // 썸
    ROOM5 = 5,          // 솔로
    ROOM6 = 6,          // 넘세스
    ROOM7 = 7,          // 바른생활
    ROOM8 = 8,          // 해피
    ROOM9 = 9,          // 딜레이
}
