/*
 * Plain data structs describing the payloads of login, nickname registration, user info, room
 * player counts, joining, rejoining, moving, leaving and readying in rooms, plus per-player and
 * per-card data. Every struct except Card has ToString as its only method. Each ToString builds a
 * multi-line text dump: a header naming the type in angle brackets, then one "name : value" line
 * per field, suited to logging. Card also defines value equality on month and pattern, so cards
 * can be compared and used as keys. No code shown here converts these structs to or from Photon
 * parameter dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ExitGames.Client.Photon;

public struct LoginMessageRequest
{
    public double version;
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("<LoginMessageRequest>\n");
        // AppendFormat is called without a format provider, so the double is formatted with the
        // current culture; 1.5 may print as "1,5" on some machines.
        sb.AppendFormat("version : {0}\n", version);

        return sb.ToString();
    }
}

public struct LoginMessageResponse
{
    public string serverMessage;
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("<LoginMessageResponse>\n");
        sb.AppendFormat("serverMessage : {0}\n", serverMessage);

        return sb.ToString();
    }
}

public struct LoginRequest
{
    public IdType idType;
    public string generalId;
    public string authCode;
    public string accessToken;
    public double version;
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("<LoginRequest>\n");
        sb.AppendFormat("idType : {0}\n", idType);
        sb.AppendFormat("generalId : {0}\n", generalId);
        // Only a null or empty authCode is printed as it is, which leaves the value blank; any
        // real value becomes "****", so the dump can be logged without exposing the code. For
        // example, "abc" prints as "authCode : ****".
        sb.AppendFormat("authCode : {0}\n", string.IsNullOrEmpty(authCode) ? authCode : "****");
        // The same mask applies to accessToken: blank stays blank and any other value prints as
        // "****".
        sb.AppendFormat("accessToken : {0}\n", string.IsNullOrEmpty(accessToken) ? accessToken : "****");
        sb.AppendFormat("version : {0}\n", version);

        return sb.ToString();
    }
}

/// <summary>
/// Like the other response structs, this one starts with an OperationResult and ErrorMessage pair.
/// ToString prints enum fields by member name, or as a bare number when the value has no named
/// member.
/// </summary>
public struct LoginResponse
{
    public OperationResult result;
    public ErrorMessage message;
    public string serverMessage;
    public DateTime unblockTime; //(IP밴플레이어용)
    public int userId;
    public string picURL;
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("<LoginResponse>\n");
        sb.AppendFormat("result : {0}\n", result);
        sb.AppendFormat("message : {0}\n", message);
        sb.AppendFormat("serverMessage : {0}\n", serverMessage);
        // A response left at its default prints DateTime.MinValue here, formatted with the current
        // culture.
        sb.AppendFormat("unblockTime : {0}\n", unblockTime);
        sb.AppendFormat("userId : {0}\n", userId);
        sb.AppendFormat("picURL : {0}\n", picURL);

        return sb.ToString();
    }
}

public struct NicknameRegisterRequest
{
    public int userId;
    public string nickname;
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("<NicknameRegisterRequest>\n");
        sb.AppendFormat("userId : {0}\n", userId);
        sb.AppendFormat("nickname : {0}\n", nickname);

        return sb.ToString();
    }
}

public struct NicknameRegisterResponse
{
    public OperationResult result;
    public ErrorMessage message;
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("<NicknameRegisterResponse>\n");
        sb.AppendFormat("result : {0}\n", result);
        sb.AppendFormat("message : {0}\n", message);

        return sb.ToString();
    }
}

public struct UserInfoRequest
{
    public int userId;
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("<UserInfoRequest>\n");
        sb.AppendFormat("userId : {0}\n", userId);

        return sb.ToString();
    }
}

public struct UserInfoResponse
{
    public OperationResult result;
    public ErrorMessage message;
    public int roomId; //(재접속할 방번호 0이면 대기실로)
    public string nickname;
    public long gold;
    public int dia;
    public long lossGold;
    public long bestOwnGold; //보유 골드 역대신기록
    public long bestWinGold; //승리 골드 역대신기록
    public int winCnt;
    public int defeatCnt;
    public int nickChangeCnt;
    public int scoreResetCnt;
    public int freeChargeCnt;
    public int doubleTalismanCnt;
    public PortraitType poType;
    public int illustNum; //(초상화번호_이벤트일러스트)
    public int voiceNum; //(초상화음성번호)
    public int cardNum; //(초상화 고유번호)
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("<UserInfoResponse>\n");
        sb.AppendFormat("result : {0}\n", result);
        sb.AppendFormat("message : {0}\n", message);
        sb.AppendFormat("roomId : {0}\n", roomId);
        sb.AppendFormat("nickname : {0}\n", nickname);
        sb.AppendFormat("gold : {0}\n", gold);
        sb.AppendFormat("dia : {0}\n", dia);
        sb.AppendFormat("lossGold : {0}\n", lossGold);
        sb.AppendFormat("bestOwnGold : {0}\n", bestOwnGold);
        sb.AppendFormat("bestWinGold : {0}\n", bestWinGold);
        sb.AppendFormat("winCnt : {0}\n", winCnt);
        sb.AppendFormat("defeatCnt : {0}\n", defeatCnt);
        sb.AppendFormat("nickChangeCnt : {0}\n", nickChangeCnt);
        sb.AppendFormat("scoreResetCnt : {0}\n", scoreResetCnt);
        sb.AppendFormat("freeChargeCnt : {0}\n", freeChargeCnt);
        sb.AppendFormat("doubleTalismanCnt : {0}\n", doubleTalismanCnt);
        sb.AppendFormat("poType : {0}\n", poType);
        sb.AppendFormat("illustNum : {0}\n", illustNum);
        sb.AppendFormat("voiceNum : {0}\n", voiceNum);
        sb.AppendFormat("cardNum : {0}\n", cardNum);

        return sb.ToString();
    }
}

public struct RoomPlayerCountRequest
{
    public int userId;
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("<RoomPlayerCountRequest>\n");
        sb.AppendFormat("userId : {0}\n", userId);

        return sb.ToString();
    }
}

public struct RoomPlayerCountResponse
{
    /// <summary>
    /// Printing reads dimension 0 as GameMode and dimension 1 as RoomKind, so the array is laid out
    /// [mode, kind]. A null array makes ToString throw NullReferenceException.
    /// </summary>
    public int[,] roomCntArr;
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("<RoomPlayerCountResponse>\n");

        // Each mode gets one line with one "kind:count" pair per room kind. For a 2×3 array this
        // gives two lines with three pairs each.
        for (int i = 0; i < roomCntArr.GetLength(0); ++i)
        {
            // The loop index is cast straight to the enum. An index with no matching GameMode
            // member prints as a plain number.
            sb.AppendFormat("[{0}] ", (GameMode)i);

            for (int j = 0; j < roomCntArr.GetLength(1); ++j)
            {
                sb.AppendFormat("{0}:{1} ", (RoomKind)j, roomCntArr[i, j]);
            }

            sb.AppendFormat("\n");
        }

        return sb.ToString();
    }
}

public struct JoinRoomRequest
{
    public int userId;
    public RoomKind kind;
    public GameMode mode;
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("<JoinRoomRequest>\n");
        sb.AppendFormat("userId : {0}\n", userId);
        sb.AppendFormat("kind : {0}\n", kind);
        sb.AppendFormat("mode : {0}\n", mode);

        return sb.ToString();
    }
}

public struct JoinRoomResponse
{
    public OperationResult result;
    public ErrorMessage message;
    public int roomId;
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("<JoinRoomResponse>\n");
        sb.AppendFormat("result : {0}\n", result);
        sb.AppendFormat("message : {0}\n", message);
        sb.AppendFormat("roomId : {0}\n", roomId);

        return sb.ToString();
    }
}

public struct RejoinRoomRequest
{
    public int userId;
    public int roomId;
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("<RejoinRoomRequest>\n");
        sb.AppendFormat("userId : {0}\n", userId);
        sb.AppendFormat("roomId : {0}\n", roomId);

        return sb.ToString();
    }
}

public struct RoomInfoRequest
{
    public int userId;
    public int roomId;
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("<RoomInfoRequest>\n");
        sb.AppendFormat("userId : {0}\n", userId);
        sb.AppendFormat("roomId : {0}\n", roomId);

        return sb.ToString();
    }
}

public struct RoomInfoResponse
{
    public OperationResult result;
    public ErrorMessage message;
    public RoomKind kind;
    public GameMode mode;
    public GameState gState;
    public RematchState rState;
    public long totalBet;
    public long callCost;
    public PlayerPosition myPlayerPos;
    public PlayerPosition currentPos;
    public PlayerPosition firstPos;
    /// <summary>
    /// ToString iterates players, playerCardDict and ingameEventDict without null checks. A
    /// default-constructed RoomInfoResponse, or one with any of these three left null, throws
    /// NullReferenceException when printed.
    /// </summary>
    public Dictionary<PlayerPosition, PlayerInfo> players;
    public Dictionary<PlayerPosition, List<Card>> playerCardDict;
    public Dictionary<GameEventKind, int> ingameEventDict;
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("<RoomInfoResponse>\n");
        sb.AppendFormat("result : {0}\n", result);
        sb.AppendFormat("message : {0}\n", message);
        sb.AppendFormat("kind : {0}\n", kind);
        sb.AppendFormat("mode : {0}\n", mode);
        sb.AppendFormat("gState : {0}\n", gState);
        sb.AppendFormat("rState : {0}\n", rState);
        sb.AppendFormat("totalBet : {0}\n", totalBet);
        sb.AppendFormat("callCost : {0}\n", callCost);
        sb.AppendFormat("myPlayerPos : {0}\n", myPlayerPos);
        sb.AppendFormat("currentPos : {0}\n", currentPos);
        sb.AppendFormat("firstPos : {0}\n", firstPos);

        foreach (var player in players)
        {
            // Each seat prints only the nickname and isDead of its PlayerInfo, not that struct's
            // full dump.
            sb.AppendFormat("{0} : {1}, dead : {2}\n", player.Key, player.Value.nickname, player.Value.isDead);
        }

        foreach (var playerCardPair in playerCardDict)
        {
            sb.AppendFormat("{0} : ", playerCardPair.Key);

            foreach (Card card in playerCardPair.Value)
            {
                // Each card uses Card.ToString, so a hand prints as a row such as "[3, 2] False
                // [7, 1] True".
                sb.AppendFormat("{0} ", card);
            }

            sb.AppendFormat("\n");
        }

        // Writes a heading line. The loop below adds one "kind : count" line per in-game event
        // entry.
        sb.AppendFormat("ingameEventDict\n", ingameEventDict);
        foreach (var ingameEvent in ingameEventDict)
        {
            sb.AppendFormat("{0} : {1}\n", ingameEvent.Key, ingameEvent.Value);
        }

        return sb.ToString();
    }
}

/// <summary>
/// Per-seat player data. It appears as the value type of RoomInfoResponse.players and nested inside
/// JoinPlayerInfo.
/// </summary>
public struct PlayerInfo
{
    public PortraitType poType;
    public int illustNum;
    public string picURL;
    public string nickname;
    public long gold;
    public bool isPlaying;
    public bool isDead;
    public bool isAllIn;
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("<PlayerInfo>\n");
        sb.AppendFormat("poType : {0}\n", poType);
        sb.AppendFormat("illustNum : {0}\n", illustNum);
        sb.AppendFormat("picURL : {0}\n", picURL);
        sb.AppendFormat("nickname : {0}\n", nickname);
        sb.AppendFormat("gold : {0}\n", gold);
        sb.AppendFormat("isPlaying : {0}\n", isPlaying);
        sb.AppendFormat("isDead : {0}\n", isDead);
        sb.AppendFormat("isAllIn : {0}\n", isAllIn);

        return sb.ToString();
    }
}

public struct JoinPlayerInfo
{
    public PlayerPosition pos;
    public PlayerInfo player;
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("<JoinPlayerInfo>\n");
        sb.AppendFormat("pos : {0}\n", pos);
        // Only picURL, nickname, gold and isPlaying of the nested player are printed. poType,
        // illustNum, isDead and isAllIn are left out of this dump.
        sb.AppendFormat("picURL : {0}\n", player.picURL);
        sb.AppendFormat("nickname : {0}\n", player.nickname);
        sb.AppendFormat("gold : {0}\n", player.gold);
        sb.AppendFormat("isPlaying : {0}\n", player.isPlaying);

        return sb.ToString();
    }
}

public struct LeaveRoomRequest
{
    public int roomId;
    public PlayerPosition pos;
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("<LeaveRoomRequest>\n");
        sb.AppendFormat("roomId : {0}\n", roomId);
        sb.AppendFormat("pos : {0}\n", pos);

        return sb.ToString();
    }
}

public struct LeaveRoomResponse
{
    public OperationResult result;
    public ErrorMessage message;
    public PlayerPosition pos;
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("<LeaveRoomResponse>\n");
        sb.AppendFormat("result : {0}\n", result);
        sb.AppendFormat("message : {0}\n", message);
        sb.AppendFormat("pos : {0}\n", pos);

        return sb.ToString();
    }
}

public struct MoveRoomRequest
{
    public int userId;
    public RoomKind kind;
    public GameMode mode;
    public PlayerPosition pos;
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("<MoveRoomRequest>\n");
        sb.AppendFormat("userId : {0}\n", userId);
        sb.AppendFormat("kind : {0}\n", kind);
        sb.AppendFormat("mode : {0}\n", mode);
        sb.AppendFormat("pos : {0}\n", pos);

        return sb.ToString();
    }
}

public struct MoveRoomResponse
{
    public OperationResult result;
    public ErrorMessage message;
    public int roomId;
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("<MoveRoomResponse>\n");
        sb.AppendFormat("result : {0}\n", result);
        sb.AppendFormat("message : {0}\n", message);
        sb.AppendFormat("roomId : {0}\n", roomId);

        return sb.ToString();
    }
}

public struct ReadyForGameRequest
{
    public int roomId;
    public PlayerPosition pos;
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        sb.AppendFormat("<ReadyForGameRequest>\n");
        sb.AppendFormat("roomId : {0}\n", roomId);
        sb.AppendFormat("pos : {0}\n", pos);

        return sb.ToString();
    }
}

/// <summary>
/// A card's identity is its month and pattern. isOpened is excluded from both Equals and
/// GetHashCode, so a face-up and a face-down copy of the same card compare equal. They also hash
/// alike in dictionaries and sets, and List.Contains or Remove will match either one.
/// </summary>
public struct Card
{
    public int month;
    public int pattern;
    public bool isOpened;

    public override bool Equals(System.Object obj)
    {
        // The cast unboxes without a type check. A null argument therefore throws
        // NullReferenceException, and an object of another type throws InvalidCastException;
        // neither returns false. The == operator is not overloaded, so comparisons go through this
        // override.
        Card card = (Card)obj;

        return (month == card.month && pattern == card.pattern);
    }

    public override int GetHashCode()
    {
        // Multiplication binds tighter than XOR, so this is (month * 397) ^ pattern. For month 3,
        // pattern 2: 1191 ^ 2 = 1189. The hash uses only the two fields Equals compares, so equal
        // cards always hash the same.
        return month * 397 ^ pattern;
    }

    public override string ToString()
    {
        // Prints month and pattern in brackets, then the face state. Month 3, pattern 2, face down
        // gives "[3, 2] False".
        return string.Format("[{0}, {1}] {2}", month, pattern, isOpened);
    }
}
