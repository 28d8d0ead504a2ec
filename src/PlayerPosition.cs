/// <summary>
/// Seats POS1 to POS5 match numbers 1 to 5, with NONE as zero.
/// </summary>
public enum PlayerPosition
{
    NONE = 0,
    POS1 = 1,
    POS2 = 2,
    POS3 = 3,
    POS4 = 4,
    POS5 = 5
}
