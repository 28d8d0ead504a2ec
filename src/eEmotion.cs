/// <summary>
/// Thirteen emotions: NONE as zero, then HELLO through ITS_OKAY as 1 to 12.
/// </summary>
public enum eEmotion
{
    NONE = 0,
    HELLO = 1,
    HURRY = 2,
    HUK = 3,
    THANKS = 4,
    CONGNA = 5,
    ANGRY = 6,
    SORRY = 7,
    NICE = 8,
    LUCKY = 9,
    MEET_AGAIN = 10,
    OH_MY_GOD = 11,
    ITS_OKAY = 12
}
