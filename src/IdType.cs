/// <summary>
/// Backed by byte. GENERAL is 0 and is therefore the default id type.
/// </summary>
public enum IdType : byte
{
    GENERAL = 0,        // 유니크 아이디
    GOOGLE = 1,         // 구글
    FACEBOOK = 2        // 페북
}
