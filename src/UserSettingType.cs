public enum UserSettingType
{
    /// <summary>
    /// PORTRAIT_TYPE is 0, so an unset UserSettingType refers to the portrait type.
    /// </summary>
    PORTRAIT_TYPE = 0,      // 초상화 종류(사진, 일러스트)
    ILLUST = 1,             // 일러스트
    VOICE = 2,              // voice style
    CARD = 3                // card design
}
