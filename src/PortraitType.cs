/// <summary>
/// 초상화 타입
/// </summary>
public enum PortraitType
{
    /// <summary>
    /// No member is 0, so a default PortraitType matches neither PICTURE nor ILLUST.
    /// </summary>
    PICTURE = 1,        // 사진
    ILLUST = 2          // 일러스트
}
