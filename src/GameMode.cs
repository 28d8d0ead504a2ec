/// <summary>
/// Game modes: NONE as zero and GODORI as one.
/// </summary>
public enum GameMode
{
    NONE = 0, GODORI = 1
}
