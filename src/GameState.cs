/// <summary>
/// Eleven game states numbered 0 to 10, READY through REMATCH.
/// </summary>
public enum GameState
{
    READY = 0,
    START = 1,
    OPEN_CARD = 2,
    END_OPEN_CARD = 3,
    BETTING = 4,
    SELECT_GENEALOGY = 5,
    OPEN_CARD_ALL = 6,
    PLAY = 7,
    END = 8,
    JOIN_REMATCH = 9,
    REMATCH = 10
}
