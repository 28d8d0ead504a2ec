using System;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// The first betting turn: who acts first, which actions are allowed, and the time limit.
/// </summary>
public struct StartBettingResponse
{
	//
	// 요약:
	//     첫 베팅하는 플레이어 위치
	public PlayerPosition firstPos;
	//
	// 요약:
	//     가능한 베팅액션 리스트
	public List<BettingAction> actionList;
	//
	// 요약:
	//     타임리미트
	public float timelimit;

	/// <summary>
	/// Builds a multi-line, human-readable dump for logging. The header line is followed by one
	/// "name : value" line per field, and the action list is space-separated on a single line.
	/// </summary>
	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<StartBettingResponse>\n");
		sb.AppendFormat("firstPos : {0}\n", firstPos);
		sb.AppendFormat("actionList : ");
		// Throws NullReferenceException if actionList is null, so a default StartBettingResponse
		// cannot be logged. An empty list gives "actionList : " followed directly by the newline.
		foreach (var action in actionList)
		{
			sb.AppendFormat("{0} ", action);
		}
		sb.AppendFormat("\n");
		sb.AppendFormat("timelimit : {0}\n", timelimit);
		return sb.ToString();
	}
}

public struct BettingRequest
{
	//
	// 요약:
	//     방Id
	public int roomId;
	//
	// 요약:
	//     베팅하는 플레이어의 위치
	public PlayerPosition pos;
	//
	// 요약:
	//     베팅액션
	public BettingAction action;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<BettingRequest>\n");
		sb.AppendFormat("roomId : {0}\n", roomId);
		sb.AppendFormat("pos : {0}\n", pos);
		sb.AppendFormat("action : {0}\n", action);
		return sb.ToString();
	}
}

public struct BettingResponse
{
	//
	// 요약:
	//     결과
	public OperationResult result;
	//
	// 요약:
	//     도착메시지
	public ErrorMessage message;
	//
	// 요약:
	//     베팅하는 플레이어 위치
	public PlayerPosition pos;
	//
	// 요약:
	//     베팅액션
	public BettingAction action;
	//
	// 요약:
	//     베팅금액
	public long bet;
	//
	// 요약:
	//     베팅 후 소지금
	public long afterGold;
	//
	// 요약:
	//     사이드 베팅 여부
	public bool isSideBetting;
	//
	// 요약:
	//     베팅제한정보
	public BettingLimit betLimit;
	//
	// 요약:
	//     총 베팅금액.
	public long totalBet;
	//
	// 요약:
	//     콜 비용.
	public long callCost;
	//
	// 요약:
	//     다음 플레이어 위치.
	public PlayerPosition nextPos;
	//
	// 요약:
	//     가능한 베팅액션 리스트
	public List<BettingAction> actionList;
	//
	// 요약:
	//     타임리미트
	public float timelimit;

	/// <summary>
	/// Lists every field in declaration order, with actionList on one line. Unlike the other
	/// fields, the list must be non-null for this to complete.
	/// </summary>
	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<BettingResponse>\n");
		sb.AppendFormat("result : {0}\n", result);
		sb.AppendFormat("message : {0}\n", message);
		sb.AppendFormat("pos : {0}\n", pos);
		sb.AppendFormat("action : {0}\n", action);
		sb.AppendFormat("bet : {0}\n", bet);
		sb.AppendFormat("afterGold : {0}\n", afterGold);
		sb.AppendFormat("isSideBetting : {0}\n", isSideBetting);
		sb.AppendFormat("betLimit : {0}\n", betLimit);
		sb.AppendFormat("totalBet : {0}\n", totalBet);
		sb.AppendFormat("callCost : {0}\n", callCost);
		sb.AppendFormat("nextPos : {0}\n", nextPos);
		sb.AppendFormat("actionList : ");
		// Same null rule as above. The loop variable shadows the action field only inside this
		// loop; the field is already logged above.
		foreach (var action in actionList)
		{
			sb.AppendFormat("{0} ", action);
		}
		sb.AppendFormat("\n");
		sb.AppendFormat("timelimit : {0}\n", timelimit);
		return sb.ToString();
	}
}

/// <summary>
/// Cards added in a round, keyed by seat, together with the seat currently holding the highest
/// card.
/// </summary>
public struct AddedCardResponse
{
	//
	// 요약:
	//     추가되는 카드가 마지막 라운드카드인지 여부
	public bool isFinalRound;
	//
	// 요약:
	//     라운드에 추가되는 카드들
	public Dictionary<PlayerPosition, Card> addedCardDict;
	//
	// 요약:
	//     가장 높은 카드를 가진 플레이어 위치
	public PlayerPosition highestPos;

	/// <summary>
	/// Logs the final-round flag, then one line per dealt card, then highestPos.
	/// </summary>
	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<AddedCardResponse>\n");
		sb.AppendFormat("isFinalRound : {0}\n", isFinalRound);
		// Every entry becomes its own "key : card" line with no header. A null addedCardDict
		// throws here before highestPos is written.
		foreach (var pair in addedCardDict)
		{
			sb.AppendFormat("{0} : {1}\n", pair.Key, pair.Value);
		}
		sb.AppendFormat("highestPos : {0}\n", highestPos);
		return sb.ToString();
	}
}

public struct StartSelectGenealogyResponse
{
	//
	// 요약:
	//     타임리미트
	public float timelimit;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<StartSelectGenealogyResponse>\n");
		sb.AppendFormat("timelimit : {0}\n", timelimit);
		return sb.ToString();
	}
}

public struct SelectGenealogyRequest
{
	//
	// 요약:
	//     방Id
	public int roomId;
	//
	// 요약:
	//     플레이어 위치
	public PlayerPosition pos;
	//
	// 요약:
	//     계보로 선택한 카드리스트
	public List<Card> cardList;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<SelectGenealogyRequest>\n");
		sb.AppendFormat("roomId : {0}\n", roomId);
		sb.AppendFormat("pos : {0}\n", pos);
		sb.AppendFormat("cardList : ");
		// cardList must be non-null. Cards are space-separated with a trailing space before the
		// newline.
		foreach (var card in cardList)
		{
			sb.AppendFormat("{0} ", card);
		}
		sb.AppendFormat("\n");
		return sb.ToString();
	}
}

public struct SelectGenealogyResponse
{
	//
	// 요약:
	//     결과
	public OperationResult result;
	//
	// 요약:
	//     도착메시지
	public ErrorMessage message;
	//
	// 요약:
	//     플레이어 위치
	public PlayerPosition pos;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<SelectGenealogyResponse>\n");
		sb.AppendFormat("result : {0}\n", result);
		sb.AppendFormat("message : {0}\n", message);
		sb.AppendFormat("pos : {0}\n", pos);
		return sb.ToString();
	}
}

public struct OpenCardAllResponse
{
	//
	// 요약:
	//     먼저 오픈하는 카드지기의 위치
	public PlayerPosition firstOpenPos;
	//
	// 요약:
	//     플레이어들의 족보계보 딕셔너리
	public Dictionary<PlayerPosition, List<Card>> playerGeneaologyDict;

	/// <summary>
	/// Logs who opens first, followed by each position's chosen cards.
	/// </summary>
	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<OpenCardAllResponse>\n");
		sb.AppendFormat("firstOpenPos : {0}\n", firstOpenPos);
		// Each position gets one line listing its cards. Both the dictionary and every list inside
		// it must be non-null, or the loop throws partway and no text is returned.
		foreach (var pair in playerGeneaologyDict)
		{
			sb.AppendFormat("{0} : ", pair.Key);
			foreach (var card in pair.Value)
			{
				sb.AppendFormat("{0} ", card);
			}
			sb.AppendFormat("\n");
		}
		return sb.ToString();
	}
}

/// <summary>
/// The end-of-game outcome. halfTotalBet and rematchTimeLimit only apply when a rematch is
/// involved, as the field notes say.
/// </summary>
public struct EndSutdaGameResponse
{
	//
	// 요약:
	//     플레이어들의 점수정보 딕셔너리
	public Dictionary<PlayerPosition, ScoreInfo> scoreInfoDict;
	//
	// 요약:
	//     승자의 위치
	public PlayerPosition firstPos;
	//
	// 요약:
	//     부적을 사용했는지 여부
	public bool usedTalisman;
	//
	// 요약:
	//     잭팟 보상 수령한 양
	public long jackpot1Prize;
	//
	// 요약:
	//     재대결 상태
	public RematchState rematch;
	//
	// 요약:
	//     (재대결) 재대결 참여 여부 선택할 수 있는 남은 시간
	public float rematchTimeLimit;
	//
	// 요약:
	//     (재대결시) 총 베팅금액의 절반
	public long halfTotalBet;

	/// <summary>
	/// Logs one line per player's ScoreInfo, then the round outcome and the rematch fields.
	/// </summary>
	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<EndSutdaGameResponse>\n");
		// A null scoreInfoDict makes this loop throw. Dictionary enumeration order is not
		// guaranteed, so the order of players in the log can differ from seat order.
		foreach (var pair in scoreInfoDict)
		{
			sb.AppendFormat("[{0}] ", pair.Key);
			sb.AppendFormat("{0}\n", pair.Value);
		}
		// firstPos is logged under the label "winnerPos". Searches of the logs for the winner must
		// use that label, not the field name.
		sb.AppendFormat("winnerPos : {0}\n", firstPos);
		sb.AppendFormat("usedTalisman : {0}\n", usedTalisman);
		sb.AppendFormat("jackpot1Prize : {0}\n", jackpot1Prize);
		sb.AppendFormat("rematch : {0}\n", rematch);
		sb.AppendFormat("rematchTimeLimit : {0}\n", rematchTimeLimit);
		sb.AppendFormat("halfTotalBet : {0}\n", halfTotalBet);
		return sb.ToString();
	}
}

public struct ScoreInfo
{
	//
	// 요약:
	//     닉네임
	public string nickname;
	//
	// 요약:
	//     족보결과
	public string jokboStr;
	//
	// 요약:
	//     합
	public long sum;
	//
	// 요약:
	//     게임 후 소지금
	public long afterGold;
	//
	// 요약:
	//     도중 탈주했는지 여부
	public bool hasLeft;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		// There is no header and every field shares one line, because this text is embedded after
		// a "[position] " prefix in EndSutdaGameResponse. Adding newlines here would break that
		// layout.
		sb.AppendFormat("nickname : {0}, ", nickname);
		sb.AppendFormat("jokboStr : {0}, ", jokboStr);
		sb.AppendFormat("sum : {0}, ", sum);
		sb.AppendFormat("afterGold : {0}, ", afterGold);
		sb.AppendFormat("hasLeft : {0}", hasLeft);
		return sb.ToString();
	}
}

public struct JoinRematchRequest
{
	//
	// 요약:
	//     방Id
	public int roomId;
	//
	// 요약:
	//     대답하는 플레이어의 위치
	public PlayerPosition pos;
	//
	// 요약:
	//     재대결 참여여부
	public bool agreement;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<JoinRematchRequest>\n");
		sb.AppendFormat("roomId : {0}\n", roomId);
		sb.AppendFormat("pos : {0}\n", pos);
		sb.AppendFormat("agreement : {0}\n", agreement);
		return sb.ToString();
	}
}

public struct JoinRematchResponse
{
	//
	// 요약:
	//     결과
	public OperationResult result;
	//
	// 요약:
	//     도착메시지
	public ErrorMessage message;
	//
	// 요약:
	//     참여여부를 보낸 플레이어 위치
	public PlayerPosition pos;
	//
	// 요약:
	//     참여여부
	public bool agreement;
	//
	// 요약:
	//     베팅 후 소지금
	public long afterGold;
	//
	// 요약:
	//     총 베팅금
	public long totalBet;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<JoinRematchResponse>\n");
		sb.AppendFormat("result : {0}\n", result);
		sb.AppendFormat("message : {0}\n", message);
		sb.AppendFormat("pos : {0}\n", pos);
		sb.AppendFormat("agreement : {0}\n", agreement);
		sb.AppendFormat("afterGold : {0}\n", afterGold);
		sb.AppendFormat("totalBet : {0}\n", totalBet);
		return sb.ToString();
	}
}

public struct StartRematchGameResponse
{
	//
	// 요약:
	//     분배 카드
	public Dictionary<PlayerPosition, List<Card>> playerCardDict;
	//
	// 요약:
	//     먼저 베팅하는 플레이어 위치
	public PlayerPosition firstPos;
	//
	// 요약:
	//     가능한 베팅액션 리스트
	public List<BettingAction> actionList;
	//
	// 요약:
	//     타임리미트
	public float timelimit;

	/// <summary>
	/// Logs the dealt hands first, then the betting-start fields in the same layout as
	/// StartBettingResponse.
	/// </summary>
	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<StartRematchGameResponse>\n");
		// Same shape as the opening dump: one line per position, with the dictionary and each
		// inner list required to be non-null. Position order follows dictionary enumeration and is
		// not fixed.
		foreach (var pair in playerCardDict)
		{
			sb.AppendFormat("{0} : ", pair.Key);
			foreach (var card in pair.Value)
			{
				sb.AppendFormat("{0} ", card);
			}
			sb.AppendFormat("\n");
		}
		sb.AppendFormat("firstPos : {0}\n", firstPos);
		sb.AppendFormat("actionList : ");
		foreach (var action in actionList)
		{
			sb.AppendFormat("{0} ", action);
		}
		sb.AppendFormat("\n");
		sb.AppendFormat("timelimit : {0}\n", timelimit);
		return sb.ToString();
	}
}


public struct SendEmojiRequest
{
	//
	// 요약:
	//     방Id
	public int roomId;
	//
	// 요약:
	//     이모지 보내는 플레이어 위치
	public PlayerPosition pos;
	//
	// 요약:
	//     이모지 번호
	public int emojiNo;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<SendEmojiRequest>\n");
		sb.AppendFormat("roomId : {0}\n", roomId);
		sb.AppendFormat("pos : {0}\n", pos);
		sb.AppendFormat("emojiNo : {0}\n", emojiNo);
		return sb.ToString();
	}
}

public struct SendEmojiResponse
{
	//
	// 요약:
	//     이모지 보낸 플레이어 위치
	public PlayerPosition pos;
	//
	// 요약:
	//     이모지 번호
	public int emojiNo;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<SendEmojiResponse>\n");
		sb.AppendFormat("pos : {0}\n", pos);
		sb.AppendFormat("emojiNo : {0}\n", emojiNo);
		return sb.ToString();
	}
}

public struct ReportBackgroundRequest
{
	//
	// 요약:
	//     방Id
	public int roomId;
	//
	// 요약:
	//     보낸 플레이어 위치
	public PlayerPosition pos;
	//
	// 요약:
	//     플레이어의 백그라운드 여부
	public bool isBackground;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<ReportBackgroundRequest>\n");
		sb.AppendFormat("roomId : {0}\n", roomId);
		sb.AppendFormat("pos : {0}\n", pos);
		sb.AppendFormat("isBackground : {0}\n", isBackground);
		return sb.ToString();
	}
}

public struct ReportBackgroundResponse
{
	//
	// 요약:
	//     결과
	public OperationResult result;
	//
	// 요약:
	//     도착메시지
	public ErrorMessage message;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<ReportBackgroundResponse>\n");
		sb.AppendFormat("result : {0}\n", result);
		sb.AppendFormat("message : {0}\n", message);
		return sb.ToString();
	}
}

public struct RankingRequest
{
	//
	// 요약:
	//     상위 랭킹에서 랭킹정보를 확인하려는 유저Id
	public int userId;
	//
	// 요약:
	//     랭킹종류
	public RankingKind kind;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<RankingRequest>\n");
		sb.AppendFormat("userId : {0}\n", userId);
		sb.AppendFormat("kind : {0}\n", kind);
		return sb.ToString();
	}
}

public struct RankingResponse
{
	//
	// 요약:
	//     결과
	public OperationResult result;
	//
	// 요약:
	//     도착메시지
	public ErrorMessage message;
	//
	// 요약:
	//     랭킹종류
	public RankingKind kind;
	//
	// 요약:
	//     유저Id의 유저의 랭킹
	public int myRank;
	//
	// 요약:
	//     상위 랭킹 어레이
	public RankInfo[] rankArray;

	/// <summary>
	/// Logs the header fields, then one unlabeled line per ranked entry.
	/// </summary>
	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<RankingResponse>\n");
		sb.AppendFormat("result : {0}\n", result);
		sb.AppendFormat("message : {0}\n", message);
		sb.AppendFormat("kind : {0}\n", kind);
		sb.AppendFormat("myRank : {0}\n", myRank);
		// The foreach throws a NullReferenceException when rankArray is null, which is the case in
		// a default-constructed struct. At least an empty array is needed for ToString() to
		// succeed.
		foreach (var info in rankArray)
		{
			// Rank rows are written inline as nickname, rankData, illustNum and picURL, without
			// calling RankInfo.ToString(), so the logged order differs from the field order and
			// carries no labels. Any new RankInfo field stays out of this log unless it is added
			// here too.
			sb.AppendFormat("{0} : ", info.nickname);
			sb.AppendFormat("{0}, ", info.rankData);
			sb.AppendFormat("{0}, ", info.illustNum);
			sb.AppendFormat("{0}\n", info.picURL);
		}
		return sb.ToString();
	}
}

public struct RankInfo
{
	//
	// 요약:
	//     일러스트 번호
	public int illustNum;
	//
	// 요약:
	//     프로필사진 주소
	public string picURL;
	//
	// 요약:
	//     닉네임
	public string nickname;
	//
	// 요약:
	//     종류에 따라 랭킹Data
	public long rankData;

	/// <summary>
	/// A standalone multi-line form with a header. RankingResponse does not use it.
	/// </summary>
	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<RankInfo>\n");
		sb.AppendFormat("illustNum : {0}\n", illustNum);
		sb.AppendFormat("picURL : {0}\n", picURL);
		sb.AppendFormat("nickname : {0}\n", nickname);
		sb.AppendFormat("rankData : {0}\n", rankData);
		return sb.ToString();
	}
}


public struct ScoreRequest
{
	//
	// 요약:
	//     점수표를 보려는 유저Id
	public int userId;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<ScoreRequest>\n");
		sb.AppendFormat("userId : {0}\n", userId);
		return sb.ToString();
	}
}

public struct ScoreResponse
{
	//
	// 요약:
	//     결과
	public OperationResult result;
	//
	// 요약:
	//     도착메시지
	public ErrorMessage message;
	//
	// 요약:
	//     점수표 어레이
	public SimpleScore[] scoreArray;

	/// <summary>
	/// Logs result and message, then every game's score block.
	/// </summary>
	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<ScoreResponse>\n");
		sb.AppendFormat("result : {0}\n", result);
		sb.AppendFormat("message : {0}\n", message);
		// Each SimpleScore writes its own lines with no separator between games. A null scoreArray
		// throws.
		foreach (var score in scoreArray)
		{
			sb.AppendFormat("{0}", score.ToString());
		}
		return sb.ToString();
	}
}

/// <summary>
/// One past game: its time and each player's nickname with the gold held afterwards.
/// </summary>
public struct SimpleScore
{
	//
	// 요약:
	//     게임날짜
	public DateTime gameTime;
	//
	// 요약:
	//     닉네임과 게임 후 소지금(합) 어레이
	public NickAndSum[] nsArray;

	/// <summary>
	/// Logs the game time line, then one line per player.
	/// </summary>
	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		// DateTime is formatted with the current culture, so the same time can look different on
		// devices with different locale settings.
		sb.AppendFormat("gameTime : {0}\n", gameTime);
		// Each NickAndSum ends with its own newline, so entries stack one per line under gameTime.
		// A null nsArray throws.
		foreach (var score in nsArray)
		{
			sb.AppendFormat("{0}", score.ToString());
		}
		return sb.ToString();
	}
}

public struct NickAndSum
{
	//
	// 요약:
	//     닉네임
	public string nickname;
	//
	// 요약:
	//     게임 후 소지금
	public long sum;

	/// <summary>
	/// Nickname and sum are written on one line ending in a newline, so several entries stack under
	/// a SimpleScore.
	/// </summary>
	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("{0} : ", nickname);
		sb.AppendFormat("{0}\n", sum);
		return sb.ToString();
	}
}


public struct FreeChargeRequest
{
	//
	// 요약:
	//     무료충전을 하려는 유저Id
	public int userId;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<FreeChargeRequest>\n");
		sb.AppendFormat("userId : {0}\n", userId);
		return sb.ToString();
	}
}

public struct FreeChargeResponse
{
	//
	// 요약:
	//     결과
	public OperationResult result;
	//
	// 요약:
	//     도착메시지
	public ErrorMessage message;
	//
	// 요약:
	//     충전 후 게임머니
	public long gold;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<FreeChargeResponse>\n");
		sb.AppendFormat("result : {0}\n", result);
		sb.AppendFormat("message : {0}\n", message);
		sb.AppendFormat("gold : {0}\n", gold);
		return sb.ToString();
	}
}

public struct UserSettingChangeRequest
{
	//
	// 요약:
	//     사용자설정을 변경하려는 유저Id
	public int userId;
	//
	// 요약:
	//     설정종류
	public UserSettingType setType;
	//
	// 요약:
	//     변경하려는 사용자 초상화번호 (setType이 PortraitType이면 유효)
	public PortraitType poType;
	//
	// 요약:
	//     변경하려는 숫자값 (setType이 BackgroundMusicVolume, EffectSoundVolume이면 유효)
	public int num;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<UserSettingChangeRequest>\n");
		sb.AppendFormat("userId : {0}\n", userId);
		sb.AppendFormat("setType : {0}\n", setType);
		sb.AppendFormat("poType : {0}\n", poType);
		sb.AppendFormat("num : {0}\n", num);
		return sb.ToString();
	}
}

public struct UserSettingChangeResponse
{
	//
	// 요약:
	//     결과
	public OperationResult result;
	//
	// 요약:
	//     도착메시지
	public ErrorMessage message;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<UserSettingChangeResponse>\n");
		sb.AppendFormat("result : {0}\n", result);
		sb.AppendFormat("message : {0}\n", message);
		return sb.ToString();
	}
}

public struct NicknameChangeRequest
{
	//
	// 요약:
	//     닉네임을 변경하려는 유저Id
	public int userId;
	//
	// 요약:
	//     사용할 닉네임
	public string nickname;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<NicknameChangeRequest>\n");
		sb.AppendFormat("userId : {0}\n", userId);
		sb.AppendFormat("nickname : {0}\n", nickname);
		return sb.ToString();
	}
}

public struct NicknameChangeResponse
{
	//
	// 요약:
	//     결과
	public OperationResult result;
	//
	// 요약:
	//     도착메시지
	public ErrorMessage message;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<NicknameChangeResponse>\n");
		sb.AppendFormat("result : {0}\n", result);
		sb.AppendFormat("message : {0}\n", message);
		return sb.ToString();
	}
}

public struct ScoreResetRequest
{
	//
	// 요약:
	//     점수표를 초기화하려는 유저Id
	public int userId;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<ScoreResetRequest>\n");
		sb.AppendFormat("userId : {0}\n", userId);
		return sb.ToString();
	}
}

public struct ScoreResetResponse
{
	//
	// 요약:
	//     결과
	public OperationResult result;
	//
	// 요약:
	//     도착메시지
	public ErrorMessage message;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<ScoreResetResponse>\n");
		sb.AppendFormat("result : {0}\n", result);
		sb.AppendFormat("message : {0}\n", message);
		return sb.ToString();
	}
}

public struct StoreInfoRequest
{
	//
	// 요약:
	//     상점정보를 요청하는 유저Id
	public int userId;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<StoreInfoRequest>\n");
		sb.AppendFormat("userId : {0}\n", userId);
		return sb.ToString();
	}
}

public struct StoreInfoResponse
{
	//
	// 요약:
	//     결과
	public OperationResult result;
	//
	// 요약:
	//     도착메시지
	public ErrorMessage message;
	//
	// 요약:
	//     상점아이템 어레이
	public StoreItem[] itemArray;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<StoreInfoResponse>\n");
		sb.AppendFormat("result : {0}\n", result);
		sb.AppendFormat("message : {0}\n", message);
		// Each StoreItem writes one comma-separated line ending in a newline. A null itemArray
		// throws.
		foreach (var item in itemArray)
		{
			sb.AppendFormat("{0}", item.ToString());
		}
		return sb.ToString();
	}

}

/// <summary>
/// A store entry. Its kind, counts and price are all carried as is, and productId links it to an
/// in-app purchase.
/// </summary>
public struct StoreItem
{
	//
	// 요약:
	//     아이템번호
	public int itemNo;
	//
	// 요약:
	//     아이템 종류
	public ItemKind kind;
	//
	// 요약:
	//     수량(1)
	public long count1;
	//
	// 요약:
	//     수량(2)
	public long count2;
	//
	// 요약:
	//     가격
	public long price;
	//
	// 요약:
	//     상품ID
	public string productId;
	//
	// 요약:
	//     보너스수량
	public long bonusCount;

	/// <summary>
	/// One line with no header, so it can be concatenated per item inside StoreInfoResponse.
	/// </summary>
	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("itemNo : {0}, ", itemNo);
		sb.AppendFormat("kind : {0}, ", kind);
		sb.AppendFormat("count1 : {0}, ", count1);
		sb.AppendFormat("count2 : {0}, ", count2);
		sb.AppendFormat("price : {0}, ", price);
		sb.AppendFormat("productId : {0}, ", productId);
		sb.AppendFormat("bonusCount : {0}\n", bonusCount);
		return sb.ToString();
	}

}

public struct BuyItemRequest
{
	//
	// 요약:
	//     아이템을 구입하려는 유저Id
	public int userId;
	//
	// 요약:
	//     구입하려는 아이템번호
	public int itemNo;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<BuyItemRequest>\n");
		sb.AppendFormat("userId : {0}\n", userId);
		sb.AppendFormat("itemNo : {0}\n", itemNo);
		return sb.ToString();
	}

}

public struct BuyItemResponse
{
	//
	// 요약:
	//     결과
	public OperationResult result;
	//
	// 요약:
	//     도착메시지
	public ErrorMessage message;
	//
	// 요약:
	//     구입한 아이템번호
	public int itemNo;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<BuyItemResponse>\n");
		sb.AppendFormat("result : {0}\n", result);
		sb.AppendFormat("message : {0}\n", message);
		sb.AppendFormat("itemNo : {0}\n", itemNo);
		return sb.ToString();
	}
}

public struct BuyIAPRequest
{
	//
	// 요약:
	//     아이템을 구입하려는 유저Id
	public int userId;
	//
	// 요약:
	//     구입하려는 아이템번호
	public int itemNo;
	//
	// 요약:
	//     구매 토큰
	public string purchaseToken;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<BuyIAPRequest>\n");
		sb.AppendFormat("userId : {0}\n", userId);
		sb.AppendFormat("itemNo : {0}\n", itemNo);
		// The purchase token is written in full to the log text.
		sb.AppendFormat("purchaseToken : {0}\n", purchaseToken);
		return sb.ToString();
	}
}

public struct BuyIAPResponse
{
	//
	// 요약:
	//     결과
	public OperationResult result;
	//
	// 요약:
	//     도착메시지
	public ErrorMessage message;
	//
	// 요약:
	//     구입한 아이템번호
	public int itemNo;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<BuyIAPResponse>\n");
		sb.AppendFormat("result : {0}\n", result);
		sb.AppendFormat("message : {0}\n", message);
		sb.AppendFormat("itemNo : {0}\n", itemNo);
		return sb.ToString();
	}
}

public struct AllowIAPRequest
{
	//
	// 요약:
	//     아이템을 구입하려는 유저Id
	public int userId;
	//
	// 요약:
	//     구입하려는 아이템번호
	public int itemNo;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<AllowIAPRequest>\n");
		sb.AppendFormat("userId : {0}\n", userId);
		sb.AppendFormat("itemNo : {0}\n", itemNo);
		return sb.ToString();
	}
}

public struct AllowIAPResponse
{
	//
	// 요약:
	//     결과
	public OperationResult result;
	//
	// 요약:
	//     도착메시지
	public ErrorMessage message;
	//
	// 요약:
	//     구입한 아이템번호
	public int itemNo;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<AllowIAPResponse>\n");
		sb.AppendFormat("result : {0}\n", result);
		sb.AppendFormat("message : {0}\n", message);
		sb.AppendFormat("itemNo : {0}\n", itemNo);
		return sb.ToString();
	}
}


public struct PersonalAuthRequest
{
	//
	// 요약:
	//     본인인증 하려는 유저Id
	public int userId;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<PersonalAuthRequest>\n");
		sb.AppendFormat("userId : {0}\n", userId);
		return sb.ToString();
	}
}

public struct PersonalAuthResponse
{
	//
	// 요약:
	//     결과
	public OperationResult result;
	//
	// 요약:
	//     도착메시지
	public ErrorMessage message;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<PersonalAuthResponse>\n");
		sb.AppendFormat("result : {0}\n", result);
		sb.AppendFormat("message : {0}\n", message);
		return sb.ToString();
	}
}

public struct MailboxRequest
{
	//
	// 요약:
	//     쪽지함 요청한 유저Id
	public int userId;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		// The log header reads "<MailInboxRequest>", not the struct name, so log searches for this
		// message must use that text.
		sb.AppendFormat("<MailInboxRequest>\n");
		sb.AppendFormat("userId : {0}\n", userId);
		return sb.ToString();
	}
}

public struct MailboxResponse
{
	//
	// 요약:
	//     결과
	public OperationResult result;
	//
	// 요약:
	//     도착메시지
	public ErrorMessage message;
	//
	// 요약:
	//     쪽지 어레이
	public MailInfo[] mailArray;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		// The header reads "<MailInboxResponse>", matching the request's header rather than the
		// struct name.
		sb.AppendFormat("<MailInboxResponse>\n");
		sb.AppendFormat("result : {0}\n", result);
		sb.AppendFormat("message : {0}\n", message);
		// Each MailInfo supplies its own trailing newline. A null mailArray throws, and an empty
		// one logs only result and message.
		foreach (var mail in mailArray)
		{
			sb.AppendFormat("{0}", mail.ToString());
		}
		return sb.ToString();
	}
}

public struct MailInfo
{
	//
	// 요약:
	//     쪽지번호
	public int mailNo;
	//
	// 요약:
	//     쪽지를 받은 시간
	public DateTime rcvTime;
	//
	// 요약:
	//     제목
	public string title;
	//
	// 요약:
	//     내용
	public string content;
	//
	// 요약:
	//     읽음여부
	public bool hasRead;

	/// <summary>
	/// One line per mail, with no header, for concatenation inside MailboxResponse. content is
	/// written as is, so any newlines in it will split the entry across lines.
	/// </summary>
	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("mailNo : {0}, ", mailNo);
		sb.AppendFormat("rcvTime : {0}, ", rcvTime);
		sb.AppendFormat("title : {0}, ", title);
		sb.AppendFormat("content : {0}, ", content);
		sb.AppendFormat("hasRead : {0}\n", hasRead);
		return sb.ToString();
	}
}

public struct ReadMailRequest
{
	//
	// 요약:
	//     쪽지를 읽으려는 유저Id
	public int userId;
	//
	// 요약:
	//     쪽지번호
	public int mailNo;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<ReadMailRequest>\n");
		sb.AppendFormat("userId : {0}\n", userId);
		sb.AppendFormat("mailNo : {0}\n", mailNo);
		return sb.ToString();
	}
}

public struct ReadMailResponse
{
	//
	// 요약:
	//     결과
	public OperationResult result;
	//
	// 요약:
	//     도착메시지
	public ErrorMessage message;
	//
	// 요약:
	//     읽은 쪽지번호
	public int mailNo;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<ReadMailResponse>\n");
		sb.AppendFormat("result : {0}\n", result);
		sb.AppendFormat("message : {0}\n", message);
		sb.AppendFormat("mailNo : {0}\n", mailNo);
		return sb.ToString();
	}
}

public struct DeleteMailRequest
{
	//
	// 요약:
	//     쪽지를 삭제하려는 유저Id
	public int userId;
	//
	// 요약:
	//     쪽지번호 어레이
	public int[] mailNoArray;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<DeleteMailRequest>\n");
		sb.AppendFormat("userId : {0}\n", userId);
		// The numbers are logged on one space-separated line. A null mailNoArray throws, and an
		// empty one leaves a blank line.
		foreach (var no in mailNoArray)
		{
			sb.AppendFormat("{0} ", no);
		}
		sb.AppendFormat("\n");
		return sb.ToString();
	}
}

public struct DeleteMailResponse
{
	//
	// 요약:
	//     결과
	public OperationResult result;
	//
	// 요약:
	//     도착메시지
	public ErrorMessage message;
	//
	// 요약:
	//     삭제한 쪽지번호 어레이
	public int[] mailNoArray;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<DeleteMailResponse>\n");
		sb.AppendFormat("result : {0}\n", result);
		sb.AppendFormat("message : {0}\n", message);
		// The same one-line layout as the request, so the two logs can be compared number by
		// number. A null array throws.
		foreach (var no in mailNoArray)
		{
			sb.AppendFormat("{0} ", no);
		}
		sb.AppendFormat("\n");
		return sb.ToString();
	}
}




public struct GiftboxRequest
{
	//
	// 요약:
	//     선물함 요청한 유저Id
	public int userId;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<GiftboxRequest>\n");
		sb.AppendFormat("userId : {0}\n", userId);
		return sb.ToString();
	}
}

public struct GiftboxResponse
{
	//
	// 요약:
	//     결과
	public OperationResult result;
	//
	// 요약:
	//     도착메시지
	public ErrorMessage message;
	//
	// 요약:
	//     선물정보 어레이
	public GiftInfo[] giftArray;

	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("<GiftboxResponse>\n");
		sb.AppendFormat("result : {0}\n", result);
		sb.AppendFormat("message : {0}\n", message);
		// Each GiftInfo writes one line. A null giftArray throws.
		foreach (var gift in giftArray)
		{
			sb.AppendFormat("{0}", gift.ToString());
		}
		return sb.ToString();
	}
}

public struct GiftInfo
{
	//
	// 요약:
	//     선물번호
	public int giftNo;
	//
	// 요약:
	//     선물종류
	public GiftKind giftKind;
	//
	// 요약:
	//     내용
	public string content;
	//
	// 요약:
	//     지급받을 아이템종류
	public ItemKind itemKind;
	//
	// 요약:
	//     지급받을 아이템수량
	public long itemCnt;
	//
	// 요약:
	//     선물 마감일
	public DateTime endTime;

	/// <summary>
	/// One line per gift for concatenation inside GiftboxResponse. endTime uses current-culture
	/// formatting.
	/// </summary>
	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("giftNo : {0}, ", giftNo);
		sb.AppendFormat("giftKind : {0}, ", giftKind);
		sb.AppendFormat("content : {0}, ", content);
		sb.AppendFormat("itemKind : {0}, ", itemKind);
		sb.AppendFormat("itemCnt : {0}, ", itemCnt);
		sb.AppendFormat("endTime : {0}\n", endTime);
		return sb.ToString();
	}
}
