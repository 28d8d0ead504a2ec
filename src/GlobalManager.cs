/*
 * Holds session-wide client state in one persistent singleton: the user profile, sound settings,
 * room and hand state, the shop catalog and events. Server responses come in through the Set
 * methods and StartSutdaGame. These copy the response fields and convert parsed PlayerInfo and
 * Card objects into the SutdaPlayer and SutdaCard dictionaries that the rest of the game reads.
 * Init fills the fixed lookup tables and must run before SetStoreInfo or SetUserInfo, which look
 * items up in them. GlobalManagerReset returns session state to its defaults. The Create methods
 * instantiate popup prefabs under a given parent.
 */
using System.Collections.Generic;
using UnityEngine;

public class GlobalManager : cSingleton<GlobalManager>
{
    //서버 버전
    public double dVersion = 1;
    /// <summary>
    /// A single User instance serves the whole session. GlobalManagerReset zeroes its fields in
    /// place rather than replacing it, so references to it held elsewhere stay valid.
    /// </summary>
    public User user = new User();                              // 유저 정보
    public bool isTestMode = false;
    public GameObject objLog;
    public bool Isconnect = true;                               //현재 인터넷 연결 상태인지
    public bool isNetworkOk = true;                             //인터넷 상태
    public bool isRestart = false;                              //서버 응답에 대한 대기 상태
    public bool isGameExitOn = false;                           //게임 종료 팝업 오픈했는지
    public bool isDisconnected = false;                         //서버 연결 이 끊어졌는지
    public string strDisconnected = string.Empty;               //연결이 끊어진 사유
    public bool isPause = false;                                //잠시 게임이 되지 않고 기다리는 상태인지
    public bool isRequestRoomInfoFaile = false;

    public bool isSound = true;                                 //소리 전부
    public bool isBGM = true;                                   //BGM
    public bool isEffectSound = true;                           //효과음
    public bool isPush = true;                                  //푸쉬 메세지 의사
    public bool isVoice = true;                                 //보이스 설정

    
    public RoomKind roomKind = RoomKind.PRACTICE;               //방 타입
    public GameMode gameMode = GameMode.GODORI;                 //게임 타입

    public GameState gameState = GameState.READY;               //게임 진행 상태
    public long bettingMoney = 0;                               //판돈액수
    public long callCost = 0;                                   //일확천금 이벤트를 고려하지 않은 콜금액
    public long halfBettingMoney = 0;                           // 설치 맞고, 레이져 룰사용 시사용
    public PlayerPosition myPlayerPos = PlayerPosition.NONE;    // 나이 위치
    public PlayerPosition currentPos = PlayerPosition.NONE;     // 현재 턴인 사람 위치
    public PlayerPosition firstPos = PlayerPosition.NONE;       // 게임 시작 시 선) 인 사람 위치
    public PlayerPosition firstOpenPos = PlayerPosition.NONE;
    /// <summary>
    /// players and playerCard keep the raw parsed dictionaries from the last response. playersDic
    /// and playersCardsDic hold converted copies that are rebuilt from them.
    /// </summary>
    public Dictionary<PlayerPosition, PlayerInfo> players;      // 플레이어정보 타입별
    public Dictionary<PlayerPosition, List<Card>> playerCard;   // 플레이어 패정보
    public Dictionary<PlayerPosition, SutdaPlayer> playersDic = new Dictionary<PlayerPosition, SutdaPlayer>();  // 플레이어 정보
    /// <summary>
    /// 패정보
    /// Value    : 1,2 (1카드가 짝 없는 패, 2카드가 짝 있는 패를 지칭할 경우 [뭉구리/구사], [장땡/갑오])
    ///          : 3 (빽구사)  ex) 3:1 베이스패 3구사 
    ///                           3:3 베이스패 3빽 
    ///          : 4  Key 38광땡 (38 광땡 <-> 암행어사) 
    ///          : 5  Key 13광땡
    ///          : 6  key 18광땡 
    ///          : 7 Key 18광땡 (18광땡 <-> 불알 3/8광땡)
    ///          : 8 Key 암행어사 (38 광땡 <-> 암행어사) 
    /// </summary>
    public Dictionary<PlayerPosition, List<SutdaCard>> playersCardsDic = new Dictionary<PlayerPosition, List<SutdaCard>>();
    /// <summary>
    /// Filled only by SetPlayerGenealogyDict, using the same Card to SutdaCard conversion as
    /// playersCardsDic.
    /// </summary>
    public Dictionary<PlayerPosition, List<SutdaCard>> playerGenealogyDict = new Dictionary<PlayerPosition, List<SutdaCard>>();

    public RematchState rematch = RematchState.NONE;            // 재경기 상태
    public float timelimit = 0;                                 // 결과 창 후 다음 경기 시작 까지 남은 시간
    public bool isLastCardOpenAction = false;                   // 마지막 카드 오픈 뒤 액션 중
    public bool eventMode = false;                              // 서버로부터 응답  상태였는지


    public bool isLeaveRoom = false;                            //서버와 체킹 
    public bool isMoveRoom = false;                             //서버와 체킹 

    public int currentItemNo = 0;

    /// <summary>
    /// Maps an item number to a pair of icon key and display name. Init fills it with numbers 1 to
    /// 21 in order, and SetStoreInfo accepts only server items whose number appears here.
    /// </summary>
    public Dictionary<int, KeyValuePair<string, string>> shopItemInfo = new Dictionary<int, KeyValuePair<string, string>>();
    /// <summary>
    /// Holds the server-offered items that matched shopItemInfo, keyed by item number. IAPManager
    /// searches it by productid when a purchase completes.
    /// </summary>
    public Dictionary<int, ItemInfo> shopItemListDic = new Dictionary<int, ItemInfo>();
    public string currentProductId = string.Empty;
    public List<EventInfo> eventInfoList = new List<EventInfo>();
    public Dictionary<GameEventKind, int> inGameEventDict = new Dictionary<GameEventKind, int>();
    /// <summary>
    /// For each item kind, holds a pair of display name and key. Init fills it and the reset leaves
    /// it as it is.
    /// </summary>
    public Dictionary<ItemKind, KeyValuePair<string, string>> itemKindbyNameEndKey = new Dictionary<ItemKind, KeyValuePair<string, string>>();

    public Transform sceneCameraTrans;

    /// <summary>
    /// Keeps the screen from dimming and lets this object survive scene loads, so everything stored
    /// here carries over from scene to scene.
    /// </summary>
    private void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        DontDestroyOnLoad(gameObject);
    }

    public GameObject commonPopupPrefab;
    public GameObject shopItemBuyPopupPrefab;
    public GameObject eventPopupPrefab;
    public GameObject inputPopupPrefab;
    public GameObject loadingPrefab;
    public GameObject oneDayLimitePrefab;
    public GameObject oneGameLimitePrefab;
    public GameObject noticePrefab;
    public GameObject escapePopupPrefab;

    public bool showEventPopup = true;
    public AttendInfoResponse attendInfo;
    public long jackpot = 0;
    public long jackpot2 = 0;
    /// <summary>
    /// Maps an illustration number to a sprite key. Init fills it for numbers 1 and 2.
    /// </summary>
    public Dictionary<int, string> illustKeyDic = new Dictionary<int, string>();
    #region [ 카드 setting ]
    public UIAtlas atlasCard;
    /// <summary>
    /// Maps a card set number to an atlas name under Image/Atlas. Init fills it for 1 and 2, and
    /// SetCardSetting reads it.
    /// </summary>
    public Dictionary<int, string> atlasKeyDic = new Dictionary<int, string>();
    #endregion

    public class User
    {
        public string picURL = string.Empty;
        public Texture2D urlTexture2D = null;
        public string UserEmail = string.Empty;
        public IdType LoginType = IdType.GENERAL;
        public int roomId = 0;
        public int userId = 0;
        public string nickname = string.Empty;
        public long gold = 0;
        public long dia = 0;
        public long lossGold = 0;
        public long bestOwnGold = 0;
        public long bestWinGold = 0;
        public int winCnt = 0;
        public int defeatcnt = 0;
        public int nickChangeCnt = 0;
        public int scoreResetCnt = 0;
        public int freeChargeCnt = 0;
        public int doubleTalismanCnt = 0;
        public PortraitType portraitType = PortraitType.PICTURE;
        public int illustNum = 0;
        public int voidceNum = 0;
        public int cardNum = 0;
    }
    /// <summary>
    /// Returns session state to its defaults, clearing collections in place. gameMode, dVersion,
    /// isTestMode and the four tables filled by Init (shopItemInfo, itemKindbyNameEndKey,
    /// illustKeyDic, atlasKeyDic) are left untouched, so Init need not run again after a reset.
    /// </summary>
    public void GlobalManagerReset()
    {
        Isconnect = true;
        isNetworkOk = true;
        isRestart = false;
        isGameExitOn = false;
        isDisconnected = false;
        strDisconnected = string.Empty;
        isPause = false;

        // isSound is forced on here, while the four settings below are read back from preferences.
        isSound = true;                                 //소리 전부
        // The settings panel's saved choices; a key never saved means on.
        isBGM = PlayerPrefs.GetInt("BACKSOUND", 1) == 1;              //BGM
        isEffectSound = PlayerPrefs.GetInt("EFFECTSOUND", 1) == 1;    //효과음
        isPush = PlayerPrefs.GetInt("PUSH", 1) == 1;                  //푸쉬 메세지 의사
        isVoice = PlayerPrefs.GetInt("VOICESOUOND", 1) == 1;          //보이스 설정

        user.picURL = string.Empty;
        user.urlTexture2D = null;
        user.UserEmail = string.Empty;
        user.LoginType = IdType.GENERAL;
        user.roomId = 0;
        user.userId = 0;
        user.nickname = string.Empty;
        user.gold = 0;
        user.dia = 0;
        user.lossGold = 0;
        user.bestOwnGold = 0;
        user.bestWinGold = 0;
        user.winCnt = 0;
        user.defeatcnt = 0;
        user.nickChangeCnt = 0;
        user.scoreResetCnt = 0;
        user.freeChargeCnt = 0;
        user.doubleTalismanCnt = 0;
        user.portraitType = PortraitType.PICTURE;
        user.illustNum = 0;
        user.voidceNum = 0;
        user.cardNum = 0;

        roomKind = RoomKind.PRACTICE;               //방 타입

        gameState = GameState.READY;                //게임 진행 상태
        bettingMoney = 0;                           //판돈액수
        callCost = 0;                               //일확천금 이벤트를 고려하지 않은 콜금액
        halfBettingMoney = 0;                       // 설치 맞고, 레이져 룰사용 시사용
        myPlayerPos = PlayerPosition.NONE;          // 나이 위치
        currentPos = PlayerPosition.NONE;           // 현재 턴인 사람 위치
        firstPos = PlayerPosition.NONE;             // 게임 시작 시 선) 인 사람 위치
        firstOpenPos = PlayerPosition.NONE;
        // players and playerCard become null rather than empty. Code that reads them before the
        // next room or game response must allow for null.
        players = null;                             // 플레이어정보 타입별
        playersDic.Clear();
        playerCard = null;                          // 플레이어 패정보
        playersCardsDic.Clear();
        playerGenealogyDict.Clear();

        rematch = RematchState.NONE;                // 재경기 상태
        timelimit = 0f;                             // 결과 창 후 다음 경기 시작 까지 남은 시간
        isLastCardOpenAction = false;               // 마지막 카드 오픈 뒤 액션 중
        eventMode = false;                          // 서버로부터 응답  상태였는지


        isLeaveRoom = false;                        //서버와 체킹 
        isMoveRoom = false;                         //서버와 체킹 

        shopItemListDic.Clear();
        currentProductId = string.Empty;
        currentItemNo = 0;
        eventInfoList.Clear();
        inGameEventDict.Clear();

        sceneCameraTrans = null;

        showEventPopup = true;
        jackpot = 0;
        jackpot2 = 0;

        // With atlasCard cleared, card sprites have no atlas until SetUserInfo or SetCardSetting
        // loads one again.
        atlasCard = null;

        changeNickname = string.Empty;
    }

    /// <summary>
    /// Every table is filled with Dictionary.Add, so Init must run once per process; a second call
    /// throws ArgumentException on the first duplicate key. The post-increment counters number the
    /// entries from 1, giving the first entry 1, the second 2, and so on.
    /// </summary>
    public void Init()
    {
        int itemNo = 1;
        shopItemInfo.Add(itemNo++, new KeyValuePair<string, string>("market_dia_1", "다이아 뭉치"));
        shopItemInfo.Add(itemNo++, new KeyValuePair<string, string>("market_dia_2", "작은 다이아 주머니"));
        shopItemInfo.Add(itemNo++, new KeyValuePair<string, string>("market_dia_3", "다이아 주머니"));
        shopItemInfo.Add(itemNo++, new KeyValuePair<string, string>("market_dia_4", "큰 다이아 주머니"));
        shopItemInfo.Add(itemNo++, new KeyValuePair<string, string>("market_dia_5", "작은 다이아 상자"));
        shopItemInfo.Add(itemNo++, new KeyValuePair<string, string>("market_dia_6", "큰 다이아 상자"));
        shopItemInfo.Add(itemNo++, new KeyValuePair<string, string>("market_dia_7", "거대한 다이아 상자"));
        shopItemInfo.Add(itemNo++, new KeyValuePair<string, string>("market_gold_1", "50억 골드"));
        shopItemInfo.Add(itemNo++, new KeyValuePair<string, string>("market_gold_2", "100억 골드"));
        shopItemInfo.Add(itemNo++, new KeyValuePair<string, string>("market_gold_3", "250억 골드"));
        shopItemInfo.Add(itemNo++, new KeyValuePair<string, string>("market_gold_4", "500억 골드"));
        shopItemInfo.Add(itemNo++, new KeyValuePair<string, string>("market_gold_5", "750억 골드"));
        shopItemInfo.Add(itemNo++, new KeyValuePair<string, string>("market_gold_6", "1000억 골드"));
        shopItemInfo.Add(itemNo++, new KeyValuePair<string, string>("market_fullreset_6", "전적 초기화"));
        shopItemInfo.Add(itemNo++, new KeyValuePair<string, string>("market_namechange_6", "닉네임 변경"));
        // Entries 16 to 21 share one icon key and differ only in display name, so only the item
        // number tells them apart.
        shopItemInfo.Add(itemNo++, new KeyValuePair<string, string>("cashshop_bujuck", "일확천금 부적 10회"));
        shopItemInfo.Add(itemNo++, new KeyValuePair<string, string>("cashshop_bujuck", "일확천금 부적 20회"));
        shopItemInfo.Add(itemNo++, new KeyValuePair<string, string>("cashshop_bujuck", "일확천금 부적 50회"));
        shopItemInfo.Add(itemNo++, new KeyValuePair<string, string>("cashshop_bujuck", "일확천금 부적 100회"));
        shopItemInfo.Add(itemNo++, new KeyValuePair<string, string>("cashshop_bujuck", "일확천금 부적 200회"));
        shopItemInfo.Add(itemNo++, new KeyValuePair<string, string>("cashshop_bujuck", "일확천금 부적 500회"));

        itemKindbyNameEndKey.Add(ItemKind.DIA, new KeyValuePair<string, string>("다이아", "diamond"));
        itemKindbyNameEndKey.Add(ItemKind.FREE_DIA, new KeyValuePair<string, string>("다이아", "diamond"));
        itemKindbyNameEndKey.Add(ItemKind.GOLD, new KeyValuePair<string, string>("골드", "gold"));
        itemKindbyNameEndKey.Add(ItemKind.NICKNAME_CHANGE, new KeyValuePair<string, string>("닉네임 변경", "market_namechange_6"));
        itemKindbyNameEndKey.Add(ItemKind.SCORE_RESET, new KeyValuePair<string, string>("전적 초기화", "market_fullreset_6"));
        itemKindbyNameEndKey.Add(ItemKind.DOUBLE_TALISMAN, new KeyValuePair<string, string>("일확천금 부적", "cashshop_bujuck"));

        int illustNum = 1;
        illustKeyDic.Add(illustNum++, "ingame_profile_man");
        illustKeyDic.Add(illustNum++, "ingame_profile_women");

        int cardNum = 1;
        atlasKeyDic.Add(cardNum++, "CardOrigin");
        atlasKeyDic.Add(cardNum++, "Card");
    }

    /// <summary>
    /// Joins each server store item with the local name table by item number and skips items whose
    /// number Init did not register. Results are added, not replaced, so a number already in
    /// shopItemListDic throws ArgumentException until GlobalManagerReset clears it. For example, a
    /// server item with itemNo 8 gets icon key market_gold_1 and the name from entry 8. Its kind,
    /// counts, price, productId and bonus count come from the server.
    /// </summary>
    public void SetStoreInfo(StoreItem[] itemArray)
    {
        foreach (StoreItem item in itemArray)
        {
            if( shopItemInfo.ContainsKey(item.itemNo) ){
                shopItemListDic.Add(item.itemNo, new ItemInfo()
                {
                    itemNo = item.itemNo,
                    iconKey = shopItemInfo[item.itemNo].Key,
                    itemName = shopItemInfo[item.itemNo].Value,
                    kind = item.kind,
                    count1 = item.count1,
                    count2 = item.count2,
                    price = item.price,
                    productid = item.productId,
                    bonusCount = item.bonusCount
                });
            }
        }
    }

    /// <summary>
    /// Takes only the user id and picture URL from the login reply. The rest of the profile is set
    /// by SetUserInfo.
    /// </summary>
    public void SetLoginInfo(LoginResponse response)
    {
        user.userId = response.userId;
        user.picURL = response.picURL;
    }

    /// <summary>
    /// Copies the full profile and then loads the card atlas for the reported card number, so
    /// atlasCard follows whatever card set the server sends.
    /// </summary>
    public void SetUserInfo(UserInfoResponse response)
    {
        user.roomId = response.roomId;
        user.nickname = response.nickname;
        user.gold = response.gold;
        user.dia = response.dia;
        user.lossGold = response.lossGold;
        user.bestOwnGold = response.bestOwnGold;
        user.bestWinGold = response.bestWinGold;
        user.winCnt = response.winCnt;
        user.defeatcnt = response.defeatCnt;
        user.nickChangeCnt = response.nickChangeCnt;
        user.scoreResetCnt = response.scoreResetCnt;
        user.freeChargeCnt = response.freeChargeCnt;
        user.doubleTalismanCnt = response.doubleTalismanCnt;

        user.portraitType = response.poType;
        user.illustNum = response.illustNum;
        user.voidceNum = response.voiceNum;
        user.cardNum = response.cardNum;

        SetCardSetting(user.cardNum);
    }

    /// <summary>
    /// Looks the number up in atlasKeyDic and loads that atlas from Resources. For example, cardNum
    /// 2 maps to Card and loads Image/Atlas/Card. A number Init did not register throws
    /// KeyNotFoundException, and a missing asset makes Resources.Load return null, which leaves
    /// atlasCard null.
    /// </summary>
    public void SetCardSetting(int cardNum){
        atlasCard = Resources.Load<UIAtlas>(string.Format("Image/Atlas/{0}", atlasKeyDic[cardNum]));
    }

    /// <summary>
    /// Replaces room, player and hand state from a full room snapshot. The snapshot's events are
    /// set in inGameEventDict over any of the same kind already there.
    /// </summary>
    public void SetRoomInfo(RoomInfoResponse response)
    {
        roomKind = response.kind;
        gameMode = response.mode;
        gameState = response.gState;
        bettingMoney = response.totalBet;
        callCost = response.callCost;
        myPlayerPos = response.myPlayerPos;
        currentPos = response.currentPos;
        firstPos = response.firstPos;
        players = response.players; //c클래스 딕셔너리로 변경
        // This rebuilds playersDic, and it must come before the removal loop below, which reads
        // isPlaying from it.
        InitPlayersData(response.players);
        playerCard = response.playerCardDict; //c클래스 딕셔너리로 변경
        // Hands are rebuilt for every position in the response before the players who are not
        // playing are filtered out.
        InitPlayersCardsData(response.playerCardDict);
        // Positions of players who are not playing are gathered first, then their hands are
        // dropped from playersCardsDic; the players themselves stay in playersDic. For example,
        // with hands for two positions where one player has isPlaying false, only the other hand
        // is kept.
        List<PlayerPosition> remove = new List<PlayerPosition>();
        foreach (var player in playersDic)
        {
            if (!player.Value.isPlaying)
                remove.Add(player.Key);
        }
        foreach (PlayerPosition pos in remove)
        {
            if (playersCardsDic.ContainsKey(pos))
                playersCardsDic.Remove(pos);
        }

        // An indexer assignment rather than Add, so an event kind already present takes the new
        // value instead of throwing.
        foreach (var item in response.ingameEventDict)
        {
            inGameEventDict[item.Key] = item.Value;
        }
    }

    /// <summary>
    /// Updates pot, hands, timer and events for a new deal. Unlike SetRoomInfo, it does not drop
    /// the hands of players who are not playing. An event already present takes the new value.
    /// </summary>
    public void StartSutdaGame(StartSutdaGameResponse response)
    {
        bettingMoney = response.totalBet;
        playerCard = response.playerCardDict; //c클래스 딕셔너리로 변경
        InitPlayersCardsData(response.playerCardDict);
        // Sets how long the result screen waits before the next game starts, taken from this
        // deal's response.
        timelimit = response.timelimit;
        foreach (var item in response.ingameEventDict)
        {
            inGameEventDict[item.Key] = item.Value;
        }
    }

    /// <summary>
    /// Replaces the raw hand dictionary and its converted copy in one call, keeping the two in
    /// step.
    /// </summary>
    public void SetPlayerCardDic(Dictionary<PlayerPosition, List<Card>> _playerCard)
    {
        playerCard = _playerCard;
        InitPlayersCardsData(_playerCard);
    }
    
    /// <summary>
    /// Clears and refills playersDic, so a position absent from the new dictionary disappears.
    /// </summary>
    private void InitPlayersData(Dictionary<PlayerPosition, PlayerInfo> _playersDic)
    {
        playersDic.Clear();

        //파싱된 PlayerInfo클래스를 SutdaPlayer클래스로 변환
        foreach (KeyValuePair<PlayerPosition, PlayerInfo> player in _playersDic)
            playersDic.Add(player.Key, GetNewPlayerData(player.Value));
    }
    /// <summary>
    /// Carries over the picture URL, nickname, gold and the playing, dead and all-in flags. Any
    /// other SutdaPlayer fields keep their defaults.
    /// </summary>
    public SutdaPlayer GetNewPlayerData(PlayerInfo info)
    {
        return new SutdaPlayer()
        {
             picURL = info.picURL,
             nickname = info.nickname,
             gold = info.gold,
             isPlaying = info.isPlaying,
             isDead = info.isDead,
             isAllIn = info.isAllIn
        };
    }

    /// <summary>
    /// Builds a new SutdaCard list for each position, so changes to playersCardsDic do not touch
    /// the Card objects held in playerCard. A position with no cards gets an empty list, not a
    /// missing key.
    /// </summary>
    private void InitPlayersCardsData(Dictionary<PlayerPosition, List<Card>> _playerCardDic)
    {
        playersCardsDic.Clear();

        //파싱된 List<Card>클래스를 List<SutdaCard>클래스로 변환
        foreach (var item in _playerCardDic)
        {
            List<SutdaCard> list = new List<SutdaCard>();
            foreach (Card card in item.Value)
            {
                list.Add(GetNewCard(card));
            }
            playersCardsDic.Add(item.Key, list);
        }
    }
    /// <summary>
    /// Copies month, pattern and the opened flag; any other SutdaCard fields keep their defaults.
    /// </summary>
    public SutdaCard GetNewCard(Card card)
    {
        return new SutdaCard()
        {
            month = card.month,
            pattern = card.pattern,
            isOpened = card.isOpened,
        };
    }
    /// <summary>
    /// Clears and rebuilds the table for each call, using the same per-card conversion as the hand
    /// dictionaries.
    /// </summary>
    public void SetPlayerGenealogyDict(Dictionary<PlayerPosition, List<Card>> _playerGenealogyDict)
    {
        playerGenealogyDict.Clear();

        //파싱된 List<Card>클래스를 List<SutdaCard>클래스로 변환
        foreach (var item in _playerGenealogyDict)
        {
            List<SutdaCard> list = new List<SutdaCard>();
            foreach (Card card in item.Value)
            {
                list.Add(GetNewCard(card));
            }
            playerGenealogyDict.Add(item.Key, list);
        }
    }

    /// <summary>
    /// Each popup Create method instantiates its prefab as a child of parent and zeroes the local
    /// position so it sits at the parent's origin. It returns the named component, which is null if
    /// the prefab lacks it.
    /// </summary>
    public CommonPopup CreatePopup(Transform parent)
    {
        GameObject obj = Instantiate(commonPopupPrefab, parent);
        obj.transform.localPosition = Vector3.zero;
        return obj.GetComponent<CommonPopup>();
    }
    public EscapePopup CreateEscapePopup(Transform parent)
    {
        GameObject obj = Instantiate(escapePopupPrefab, parent);
        obj.transform.localPosition = Vector3.zero;
        return obj.GetComponent<EscapePopup>();
    }
    public ShopItemBuyPopup CreateShopItemBuyPopup(Transform parent)
    {
        GameObject obj = Instantiate(shopItemBuyPopupPrefab, parent);
        obj.transform.localPosition = Vector3.zero;
        return obj.GetComponent<ShopItemBuyPopup>();
    }

    /// <summary>
    /// A nonzero depth is added to the prefab's UIPanel depth, and NGUI draws panels with higher
    /// depth over lower ones. For example, a prefab depth of 10 plus a depth argument of 5 gives
    /// 15.
    /// </summary>
    public EventPopup CreateEventPopup(Transform parent, int depth = 0)
    {
        GameObject obj = Instantiate(eventPopupPrefab, parent);
        obj.transform.localPosition = Vector3.zero;
        if (depth != 0)
        {
            var panel = obj.GetComponent<UIPanel>();
            panel.depth = panel.depth + depth;
        }
        return obj.GetComponent<EventPopup>();
    }
    public InputPopup CreateInputPopup(Transform parent)
    {
        GameObject obj = Instantiate(inputPopupPrefab, parent);
        obj.transform.localPosition = Vector3.zero;
        return obj.GetComponent<InputPopup>();
    }

    /// <summary>
    /// Holds the single live loading indicator, or null. CreateLoading and OffLoading keep this
    /// field in step.
    /// </summary>
    public GameObject objLoading;
    /// <summary>
    /// Creates the indicator only when none exists, so repeated calls during loading do nothing,
    /// even with a different parent. Without a parent, the indicator is placed under
    /// sceneCameraTrans.
    /// </summary>
    public void CreateLoading(Transform parent = null)
    {
        if (parent == null)
            parent = sceneCameraTrans;

        if (objLoading == null)
        {
            GameObject obj = Instantiate(loadingPrefab, parent);
            obj.transform.localPosition = Vector3.zero;
            objLoading = obj;
        }
    }

    /// <summary>
    /// The notice removes itself when its child TweenAlpha finishes. The prefab must contain a
    /// TweenAlpha, or GetComponentInChildren returns null and reading onFinished throws.
    /// </summary>
    public void CreateOneGameLimitMoeny(Transform parent)
    {
        GameObject obj = Instantiate(oneGameLimitePrefab, parent);
        obj.transform.localPosition = Vector3.zero;

        EventDelegate.Add(obj.GetComponentInChildren<TweenAlpha>().onFinished, () =>
        {
            Destroy(obj);
        });
    }

    /// <summary>
    /// Follows the same self-removing pattern as CreateOneGameLimitMoeny, using the daily limit
    /// prefab.
    /// </summary>
    public void CreateOneDayLimitMoeny(Transform parent)
    {
        GameObject obj = Instantiate(oneDayLimitePrefab, parent);
        obj.transform.localPosition = Vector3.zero;

        EventDelegate.Add(obj.GetComponentInChildren<TweenAlpha>().onFinished, () =>
        {
            Destroy(obj);
        });
    }

    /// <summary>
    /// Writes the message into the first UILabel found under the notice and destroys the notice
    /// when its TweenScale finishes.
    /// </summary>
    public void CreateNotice(Transform parent, string message)
    {
        GameObject obj = Instantiate(noticePrefab, parent);
        obj.transform.localPosition = Vector3.zero;
        obj.GetComponentInChildren<UILabel>().text = message;

        EventDelegate.Add(obj.GetComponentInChildren<TweenScale>().onFinished, () =>
        {
            Destroy(obj);
        });
    }

    /// <summary>
    /// Nulling the field after Destroy lets the next CreateLoading build a fresh indicator. Calling
    /// it with nothing shown does nothing.
    /// </summary>
    public void OffLoading()
    {
        if (objLoading != null)
        {
            Destroy(objLoading);
            objLoading = null;
        }
    }

    /// <summary>
    /// Replaces eventInfoList with new EventInfo copies that hold each event's kind, start time and
    /// end time.
    /// </summary>
    public void SetEventInfoList(List<GameEventInfo> infoList)
    {
        eventInfoList.Clear();
        foreach ( var info in infoList)
        {
            eventInfoList.Add(new EventInfo() { kind = info.kind, startTime = info.startTime, endTime = info.endTime });
        }
    }

    public void UserSettingChange(UserSettingChangeResponse response)
    {
    }

    public string changeNickname = string.Empty;

    /// <summary>
    /// Application.Quit has no effect in the Unity editor; it ends only a built player.
    /// </summary>
    public void QuitCommon()
    {
        Application.Quit();
    }
}
