/// <summary>
/// Shared date format so both ends write and parse times the same way, e.g. 2024-01-05 09:30:00.
/// </summary>
public class DataFormat
{
    /// <summary>
    /// 서버 및 외부 통신에서 사용하는 날짜/시간 포맷 문자열
    /// </summary>
    public const string DATETIME = "yyyy-MM-dd HH:mm:ss";
}
