/// <summary>
/// Backed by byte. Only NONE has an explicit value, and each later member is the one before plus
/// one, e.g. EMPTY is 2 and NOT_YET_REWARD_TIME is 36. Inserting or reordering members renumbers
/// every member after that point, so new codes go at the end.
/// </summary>
public enum ErrorMessage : byte
{
    NONE = 0,                   // 없음
    INTERNAL_SERVER_ERR0R,      // 내부서버에러
    EMPTY,                      // 빈칸 있음
    AUTH_FAILED,                // 인증 실패
    WRONG_ID,                   // 아이디 틀림
    BLOCKED_SERVER,             // 차단된 서버
    BLOCKED_USER,               // 차단된 사용자
    LOSSGOLD_IS_OVER,           // 누적 잃은 골드 초과
    LOW_VERSION,                // 버전 낮음
    ALREADY_EXISTS,             // 이미 존재
    WRONG_NICKNAME,             // 비정상 닉네임
    THERE_IS_NO_ROOM,           // 방 없음
    THERE_IS_NO_PLAYER,         // 플레이어 없음
    ALREADY_IN_ROOM,            // 이미 방에 들어감
    PLAYING_PLAYER,             // 게임중인 플레이어
    GAMESTATE_IS_NOT_PLAY,      // 게임 진행 상태 아님
    DISCORD_CURRENT_TURN,       // 현재 턴 상이(사용자의 요청값과 서버의 턴 상태가 다름)
    DISCORD_CARD,               // 카드 정보 상이(현재오픈한 카드 수와 서버의 가진 수가 다름)
    NOW_ALLOWED_BETTING_ACTION, // 지금 허용되지 않은 베팅 액션
    INVALID_VALUE,              // 잘못된 값
    NOT_ENOUGH_ITEM,            // 아이템 개수 모자람
    WRONG_ITEM_NO,              // 잘못된 아이템 번호
    WRONG_ITEM_KIND,            // 잘못된 아이템 종류
    NOT_ENOUGH_DIA,             // 다이아 모자람
    NOt_ENOUGH_GOLD,            // 골드 모자람
    FAIL_IAP_VERIFICATION,      // IAP 검증 시 실패
    CANCELED_IAP_BILL,          // 환불 처리된 IAP 결제
    ALREADY_USED_BILL,          // 이미 사용된 영수증
    MUST_BE_AUTH,               // 본인 인증이 필요함
    LIMIT_IS_EXCEEDED,          // 소진함
    ENDTIME_IS_OVER,            // 제한시간(이벤트 등 종료)
    ALREADY_RECEIVED,           // 이미 수령함
    WRONG_COUPON_CODE,          // 잘못된 쿠폰 코드
    ALREADY_USED_CODE,          // 이미 사용된 쿠폰 코드
    ONLY_ONE_USE,               // 한번만 사용할 수 있는
    REWARD_CNT_IS_OVER,         // 보상받은 수 초과 
    NOT_YET_REWARD_TIME,        // 아직 보상을 받을 시간 아님
}
