/// <summary>
/// Backed by byte, with explicit values grouped by area: rooms in the 20s, game flow from 30 to 46,
/// store from 62 to 74, mail in the 80s. A new code needs a value no other member uses. C# accepts
/// duplicate values, and two members sharing one could not be told apart.
/// </summary>
public enum OperationCode : byte
{
    LoginMessage = 9,       // 정상, 중복 접속 확인(서버->클라)
    Login = 10,             // 로그인 
    NicknameRegi = 11,      // 닉네임 등록

    UserInfo = 12,          // 유저 정보(서버->클라)
    RoomPlayerCnt = 20,     // 서버 방 현황
    JoinRoom = 21,          // 방 입장
    RejoinRoom = 22,        // 재입장
    RoomInfo = 23,          // 방 정보
    JoinPlayerInfo = 24,    // 방에 들어온 플레이어 정보
    LeaveRoom = 25,         // 방 퇴장
    MoveRoom = 26,          // 방 옮기기

    ReadyForGame = 30,          // 준비
    StartSutdaGame = 31,        // 게임 시작
    OpenCard = 32,              // 카드 오픈
    StartBetting = 33,          // 베팅 시작
    Betting = 34,               // 베팅
    AddedCard = 35,             // 라운드 끝나고 추가 되는 카드
    StartSelectGenealogy = 36,  // 족보 선택 시작
    SelectGenealogy = 37,       // 족보 선택
    OpenCardAll = 38,           // 마지막 카드 공개
    EndSutdaGame = 39,          // 섯다 게임 끝
    JoinRematch = 40,           // 구사 재대결 응답
    StartRematchGame = 41,      // 구사 재대결 게임 시작
    SendEmoji = 45,             // 이모지 
    ReportBackground = 46,      // 앱 백그라운드 보고

    Ranking = 50,           // 랭킹정보
    Score = 51,             // 전적

    UserSettingChange = 55,     // 사용자 설정 변경(초상화, 배경, 음악, 카드 디자인)
    NicknameChange = 60,        // 닉네임 변경
    ScoreReset = 61,            // 수익/승패 초기화

    FreeCharge = 62,            // 무료충전
    StoreInfo = 70,         // 상품 리스트
    BuyItem = 71,           // 상품 구매
    BuyIAP = 72,            // 인앱 결제
    AllowIAP = 73,          // IAP 허용
    PersonalAuth = 74,      // 본인 인증

    Mailbox = 80,           // 메일 리스트
    ReadMail = 81,          // 메일 읽기
    DeleteMail = 82,        // 메일 삭제

    Giftbox = 85,           // 선물받기 리스트
    GetGift = 86,           // 선물받기

    AttendInfo = 90,        // 출석체크 정보
    AttendCheck = 91,       // 출석체크

    AdsRewardInfo = 93,     
    AllowAdsReward = 94,
    AdsReward = 95,

    InviteInfo = 97,        // 친구 초대 정보
    InviteReward = 98,      // 친구 초대 보상

    UseCoupon = 100,        // 쿠폰 사용

    GameEventInfo = 110,    // 이벤트 정보(장사, 개벽, 보너스, JACKPOT2)
}
