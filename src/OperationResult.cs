/// <summary>
/// One-byte outcome codes, plus a delegate that receives parameters keyed by byte.
/// </summary>
public enum OperationResult : byte
{
    SUCCESS = 0,                    // 성공
    FAIL = 1,                       // 실패
    FIRST_LOGIN = 2,                // 최초 로그인(닉네임 등록)
}

public delegate void OperationHandler(System.Collections.Generic.Dictionary<byte, object> parameters);
