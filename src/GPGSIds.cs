/// <summary>
/// Five string constants holding achievement identifiers, numbered 0 to 4 in both field name and
/// value.
/// </summary>
public static class GPGSIds
{
    public const string achievement_sixsutda_0 = "ACHIEVEMENT_ID_0";
    public const string achievement_sixsutda_1 = "ACHIEVEMENT_ID_1";
    public const string achievement_sixsutda_2 = "ACHIEVEMENT_ID_2";
    public const string achievement_sixsutda_3 = "ACHIEVEMENT_ID_3";
    public const string achievement_sixsutda_4 = "ACHIEVEMENT_ID_4";
}
