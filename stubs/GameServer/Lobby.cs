// Part of the game server stand-in: the answers to the login and lobby requests, each read with the
// game's own request codec and answered with its response codec from the accounts in memory.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class Server
    {
        // Once-only coupon codes that some account has used.
        readonly HashSet<string> usedOnceCoupons = new HashSet<string>();

        void RegisterLobby()
        {
            Register(OperationCode.Login, OnLogin);
            Register(OperationCode.NicknameRegi, OnNicknameRegi);
            Register(OperationCode.UserInfo, OnUserInfo);
            Register(OperationCode.StoreInfo, OnStoreInfo);
            Register(OperationCode.GameEventInfo, OnGameEventInfo);
            Register(OperationCode.AttendInfo, OnAttendInfo);
            Register(OperationCode.AttendCheck, OnAttendCheck);
            Register(OperationCode.FreeCharge, OnFreeCharge);
            Register(OperationCode.RoomPlayerCnt, OnRoomPlayerCnt);
            Register(OperationCode.BuyItem, OnBuyItem);
            Register(OperationCode.AllowIAP, OnAllowIAP);
            Register(OperationCode.PersonalAuth, OnPersonalAuth);
            Register(OperationCode.BuyIAP, OnBuyIAP);
            Register(OperationCode.UserSettingChange, OnUserSettingChange);
            Register(OperationCode.NicknameChange, OnNicknameChange);
            Register(OperationCode.ScoreReset, OnScoreReset);
            Register(OperationCode.Mailbox, OnMailbox);
            Register(OperationCode.ReadMail, OnReadMail);
            Register(OperationCode.DeleteMail, OnDeleteMail);
            Register(OperationCode.Giftbox, OnGiftbox);
            Register(OperationCode.GetGift, OnGetGift);
            Register(OperationCode.Ranking, OnRanking);
            Register(OperationCode.Score, OnScore);
            Register(OperationCode.UseCoupon, OnUseCoupon);
        }

        static OperationResult Result(ErrorMessage error)
        {
            return error == ErrorMessage.NONE ? OperationResult.SUCCESS : OperationResult.FAIL;
        }

        // The session's account when the request names it, else null.
        static Account Signed(Session session, int userId)
        {
            return session.Account != null && session.Account.UserId == userId ? session.Account : null;
        }

        // 2 to 12 letters (Hangul included) or digits, not taken by any account.
        ErrorMessage CheckNickname(string nickname)
        {
            if (nickname == null || nickname.Length < 2 || nickname.Length > 12 || !nickname.All(char.IsLetterOrDigit))
            {
                return ErrorMessage.WRONG_NICKNAME;
            }
            return Accounts.Values.Any(a => a.Nickname == nickname) ? ErrorMessage.ALREADY_EXISTS : ErrorMessage.NONE;
        }

        void OnLogin(Session session, Dictionary<byte, object> parameters)
        {
            LoginRequest request = LoginRequestParameters.GetRequest(parameters);
            string loginId = request.idType == IdType.GOOGLE ? request.authCode : request.idType == IdType.FACEBOOK ? request.accessToken : request.generalId;
            LoginResponse response = new LoginResponse { result = OperationResult.FAIL, serverMessage = string.Empty, picURL = string.Empty };
            if (request.version < MinimumVersion)
            {
                response.message = ErrorMessage.LOW_VERSION;
            }
            else if (string.IsNullOrEmpty(loginId))
            {
                response.message = ErrorMessage.WRONG_ID;
            }
            else
            {
                Account account = Accounts.Values.FirstOrDefault(a => a.IdType == request.idType && a.LoginId == loginId);
                if (account == null)
                {
                    account = new Account { UserId = Accounts.Count + 1, IdType = request.idType, LoginId = loginId };
                    account.PicURL = "http://photo.example/" + account.UserId + ".png";
                    account.AddMail("환영합니다", "섯다에 오신 것을 환영합니다. 즐거운 시간 보내세요.");
                    Accounts.Add(account.UserId, account);
                }
                session.Account = account;
                response.result = account.Nickname.Length == 0 ? OperationResult.FIRST_LOGIN : OperationResult.SUCCESS;
                response.userId = account.UserId;
                response.picURL = account.PicURL;
            }
            Send(session, OperationCode.Login, LoginResponseParameters.GetParameters(response));
            if (response.result != OperationResult.FAIL)
            {
                SendJackpots(session);
            }
        }

        void OnNicknameRegi(Session session, Dictionary<byte, object> parameters)
        {
            NicknameRegisterRequest request = NicknameRegisterRequestParameters.GetRequest(parameters);
            Account account = Signed(session, request.userId);
            // A nickname already registered is changed only by NicknameChange.
            ErrorMessage error = account == null ? ErrorMessage.THERE_IS_NO_PLAYER
                : account.Nickname.Length > 0 ? ErrorMessage.INVALID_VALUE : CheckNickname(request.nickname);
            if (error == ErrorMessage.NONE)
            {
                account.Nickname = request.nickname;
            }
            Send(session, OperationCode.NicknameRegi, NicknameRegisterResponseParameters.GetParameters(new NicknameRegisterResponse { result = Result(error), message = error }));
        }

        void OnUserInfo(Session session, Dictionary<byte, object> parameters)
        {
            Account a = Signed(session, UserInfoRequestParameters.GetRequest(parameters).userId);
            UserInfoResponse response = new UserInfoResponse { result = OperationResult.FAIL, message = ErrorMessage.THERE_IS_NO_PLAYER };
            if (a != null)
            {
                response = new UserInfoResponse
                {
                    roomId = a.RoomId, nickname = a.Nickname, gold = a.Gold, dia = a.Dia, lossGold = a.LossGold,
                    bestOwnGold = a.BestOwnGold, bestWinGold = a.BestWinGold, winCnt = a.WinCnt, defeatCnt = a.DefeatCnt,
                    nickChangeCnt = a.NickChangeCnt, scoreResetCnt = a.ScoreResetCnt, freeChargeCnt = a.FreeChargeCnt,
                    doubleTalismanCnt = a.DoubleTalismanCnt, poType = a.PoType, illustNum = a.IllustNum, voiceNum = a.VoiceNum,
                    cardNum = a.CardNum,
                };
            }
            Send(session, OperationCode.UserInfo, UserInfoResponseParameters.GetParameters(response));
        }

        void OnStoreInfo(Session session, Dictionary<byte, object> parameters)
        {
            Send(session, OperationCode.StoreInfo, StoreInfoResponseParameters.GetParameters(new StoreInfoResponse { itemArray = ServerData.Catalogue }));
        }

        void OnGameEventInfo(Session session, Dictionary<byte, object> parameters)
        {
            DateTime now = DateTime.Now;
            List<GameEventInfo> running = ServerData.Events.Where(e => e.startTime <= now && now <= e.endTime).ToList();
            Send(session, OperationCode.GameEventInfo, GameEventInfoResponseParameters.GetParameters(new GameEventInfoResponse { infoList = running }));
        }

        void OnAttendInfo(Session session, Dictionary<byte, object> parameters)
        {
            Account a = Signed(session, AttendInfoRequestParameters.GetRequest(parameters).userId);
            ErrorMessage error = a == null ? ErrorMessage.THERE_IS_NO_PLAYER : ErrorMessage.NONE;
            AttendInfoResponse response = new AttendInfoResponse { result = Result(error), message = error, itemArray = ServerData.AttendRewards, lastArray = ServerData.AttendLast };
            if (a != null)
            {
                response.attendDay = a.AttendDay;
                response.attendTime = a.AttendTime;
            }
            Send(session, OperationCode.AttendInfo, AttendInfoResponseParameters.GetParameters(response));
        }

        // Puts the day's reward (and on the 28th day the final one) into the gift box, once a day.
        void OnAttendCheck(Session session, Dictionary<byte, object> parameters)
        {
            Account a = Signed(session, AttendCheckRequestParameters.GetRequest(parameters).userId);
            ErrorMessage error = a == null ? ErrorMessage.THERE_IS_NO_PLAYER
                : a.AttendDay >= ServerData.AttendRewards.Length ? ErrorMessage.REWARD_CNT_IS_OVER
                : a.AttendTime.Date == DateTime.Today ? ErrorMessage.ALREADY_RECEIVED : ErrorMessage.NONE;
            if (error == ErrorMessage.NONE)
            {
                AttendItem item = ServerData.AttendRewards[a.AttendDay];
                a.AttendDay++;
                a.AttendTime = DateTime.Now;
                string content = string.Format("출석 보상 {0}일차", item.day);
                a.AddGift(GiftKind.ATTEND, content, item.kind, item.count);
                if (a.AttendDay == ServerData.AttendRewards.Length)
                {
                    foreach (AttendItem last in ServerData.AttendLast)
                    {
                        a.AddGift(GiftKind.ATTEND, content, last.kind, last.count);
                    }
                }
            }
            Send(session, OperationCode.AttendCheck, AttendCheckResponseParameters.GetParameters(new AttendCheckResponse { result = Result(error), message = error }));
        }

        void OnFreeCharge(Session session, Dictionary<byte, object> parameters)
        {
            Account a = Signed(session, FreeChargeRequestParameters.GetRequest(parameters).userId);
            ErrorMessage error = a == null ? ErrorMessage.THERE_IS_NO_PLAYER : a.FreeChargeCnt <= 0 ? ErrorMessage.LIMIT_IS_EXCEEDED : ErrorMessage.NONE;
            if (error == ErrorMessage.NONE)
            {
                a.FreeChargeCnt--;
                a.AddGold(ServerData.FreeChargeGold);
            }
            FreeChargeResponse response = new FreeChargeResponse { result = Result(error), message = error, gold = a == null ? 0 : a.Gold };
            Send(session, OperationCode.FreeCharge, FreeChargeResponseParameters.GetParameters(response));
        }

        void OnRoomPlayerCnt(Session session, Dictionary<byte, object> parameters)
        {
            int[,] counts = new int[Enum.GetValues<GameMode>().Length, Enum.GetValues<RoomKind>().Length];
            CountRoomPlayers(counts);
            Send(session, OperationCode.RoomPlayerCnt, RoomPlayerCountResponseParameters.GetParameters(new RoomPlayerCountResponse { roomCntArr = counts }));
        }

        // Items bought with diamonds; the real-money ones (DIA) go through AllowIAP and BuyIAP.
        void OnBuyItem(Session session, Dictionary<byte, object> parameters)
        {
            BuyItemRequest request = BuyItemRequestParameters.GetRequest(parameters);
            Account a = Signed(session, request.userId);
            StoreItem item = ServerData.Catalogue.FirstOrDefault(i => i.itemNo == request.itemNo);
            ErrorMessage error = a == null ? ErrorMessage.THERE_IS_NO_PLAYER
                : item.itemNo == 0 ? ErrorMessage.WRONG_ITEM_NO
                : item.kind == ItemKind.DIA || item.kind == ItemKind.FREE_DIA ? ErrorMessage.WRONG_ITEM_KIND
                : a.Dia < item.price ? ErrorMessage.NOT_ENOUGH_DIA : ErrorMessage.NONE;
            if (error == ErrorMessage.NONE)
            {
                a.Dia -= (int)item.price;
                a.Give(item.kind, item.count1);
            }
            Send(session, OperationCode.BuyItem, BuyItemResponseParameters.GetParameters(new BuyItemResponse { result = Result(error), message = error, itemNo = request.itemNo }));
        }

        void OnAllowIAP(Session session, Dictionary<byte, object> parameters)
        {
            AllowIAPRequest request = AllowIAPRequestParameters.GetRequest(parameters);
            Account a = Signed(session, request.userId);
            ErrorMessage error = a == null ? ErrorMessage.THERE_IS_NO_PLAYER
                : a.IdType == IdType.GENERAL ? ErrorMessage.AUTH_FAILED
                : !ServerData.Catalogue.Any(i => i.itemNo == request.itemNo && i.kind == ItemKind.DIA) ? ErrorMessage.WRONG_ITEM_NO
                : !a.IsAuthenticated ? ErrorMessage.MUST_BE_AUTH : ErrorMessage.NONE;
            Send(session, OperationCode.AllowIAP, AllowIAPResponseParameters.GetParameters(new AllowIAPResponse { result = Result(error), message = error, itemNo = request.itemNo }));
        }

        void OnPersonalAuth(Session session, Dictionary<byte, object> parameters)
        {
            Account a = Signed(session, PersonalAuthRequestParameters.GetRequest(parameters).userId);
            ErrorMessage error = a == null ? ErrorMessage.THERE_IS_NO_PLAYER : ErrorMessage.NONE;
            if (a != null)
            {
                a.IsAuthenticated = true;
            }
            Send(session, OperationCode.PersonalAuth, PersonalAuthResponseParameters.GetParameters(new PersonalAuthResponse { result = Result(error), message = error }));
        }

        // There is no store key to verify a receipt with, so no purchase is ever paid.
        void OnBuyIAP(Session session, Dictionary<byte, object> parameters)
        {
            BuyIAPRequest request = BuyIAPRequestParameters.GetRequest(parameters);
            BuyIAPResponse response = new BuyIAPResponse { result = OperationResult.FAIL, message = ErrorMessage.FAIL_IAP_VERIFICATION, itemNo = request.itemNo };
            Send(session, OperationCode.BuyIAP, BuyIAPResponseParameters.GetParameters(response));
        }

        void OnUserSettingChange(Session session, Dictionary<byte, object> parameters)
        {
            UserSettingChangeRequest request = UserSettingChangeRequestParameters.GetRequest(parameters);
            Account a = Signed(session, request.userId);
            ErrorMessage error = a == null ? ErrorMessage.THERE_IS_NO_PLAYER : ErrorMessage.INVALID_VALUE;
            if (a != null)
            {
                // Illustrations and card designs are numbered 1 and 2; voices from 1.
                switch (request.setType)
                {
                    case UserSettingType.PORTRAIT_TYPE when request.poType == PortraitType.PICTURE || request.poType == PortraitType.ILLUST:
                        a.PoType = request.poType;
                        error = ErrorMessage.NONE;
                        break;
                    case UserSettingType.ILLUST when request.num == 1 || request.num == 2:
                        a.PoType = PortraitType.ILLUST;
                        a.IllustNum = request.num;
                        error = ErrorMessage.NONE;
                        break;
                    case UserSettingType.VOICE when request.num >= 1:
                        a.VoiceNum = request.num;
                        error = ErrorMessage.NONE;
                        break;
                    case UserSettingType.CARD when request.num == 1 || request.num == 2:
                        a.CardNum = request.num;
                        error = ErrorMessage.NONE;
                        break;
                }
            }
            Send(session, OperationCode.UserSettingChange, UserSettingChangeResponseParameters.GetParameters(new UserSettingChangeResponse { result = Result(error), message = error }));
        }

        void OnNicknameChange(Session session, Dictionary<byte, object> parameters)
        {
            NicknameChangeRequest request = NicknameChangeRequestParameters.GetRequest(parameters);
            Account a = Signed(session, request.userId);
            ErrorMessage error = a == null ? ErrorMessage.THERE_IS_NO_PLAYER
                : a.NickChangeCnt <= 0 ? ErrorMessage.NOT_ENOUGH_ITEM : CheckNickname(request.nickname);
            if (error == ErrorMessage.NONE)
            {
                // The record panel finds the player's own line by the current nickname.
                foreach (SimpleScore record in a.Records)
                {
                    for (int i = 0; i < record.nsArray.Length; i++)
                    {
                        if (record.nsArray[i].nickname == a.Nickname)
                        {
                            record.nsArray[i].nickname = request.nickname;
                        }
                    }
                }
                a.Nickname = request.nickname;
                a.NickChangeCnt--;
            }
            Send(session, OperationCode.NicknameChange, NicknameChangeResponseParameters.GetParameters(new NicknameChangeResponse { result = Result(error), message = error }));
        }

        void OnScoreReset(Session session, Dictionary<byte, object> parameters)
        {
            Account a = Signed(session, ScoreResetRequestParameters.GetRequest(parameters).userId);
            ErrorMessage error = a == null ? ErrorMessage.THERE_IS_NO_PLAYER : a.ScoreResetCnt <= 0 ? ErrorMessage.NOT_ENOUGH_ITEM : ErrorMessage.NONE;
            if (error == ErrorMessage.NONE)
            {
                a.ScoreResetCnt--;
                a.WinCnt = 0;
                a.DefeatCnt = 0;
            }
            Send(session, OperationCode.ScoreReset, ScoreResetResponseParameters.GetParameters(new ScoreResetResponse { result = Result(error), message = error }));
        }

        // The newest 30 mails: the mailbox panel has 30 slots.
        void OnMailbox(Session session, Dictionary<byte, object> parameters)
        {
            Account a = Signed(session, MailboxRequestParameters.GetRequest(parameters).userId);
            MailboxResponse response = new MailboxResponse { result = OperationResult.FAIL, message = ErrorMessage.THERE_IS_NO_PLAYER, mailArray = new MailInfo[0] };
            if (a != null)
            {
                response = new MailboxResponse { mailArray = a.Mails.AsEnumerable().Reverse().Take(30).ToArray() };
            }
            Send(session, OperationCode.Mailbox, MailboxResponseParameters.GetParameters(response));
        }

        void OnReadMail(Session session, Dictionary<byte, object> parameters)
        {
            ReadMailRequest request = ReadMailRequestParameters.GetRequest(parameters);
            Account a = Signed(session, request.userId);
            int index = a == null ? -1 : a.Mails.FindIndex(m => m.mailNo == request.mailNo);
            ErrorMessage error = a == null ? ErrorMessage.THERE_IS_NO_PLAYER : index < 0 ? ErrorMessage.INVALID_VALUE : ErrorMessage.NONE;
            if (error == ErrorMessage.NONE)
            {
                MailInfo mail = a.Mails[index];
                mail.hasRead = true;
                a.Mails[index] = mail;
            }
            Send(session, OperationCode.ReadMail, ReadMailResponseParameters.GetParameters(new ReadMailResponse { result = Result(error), message = error, mailNo = request.mailNo }));
        }

        // Removes those of the given mails that have been read; answers their numbers.
        void OnDeleteMail(Session session, Dictionary<byte, object> parameters)
        {
            DeleteMailRequest request = DeleteMailRequestParameters.GetRequest(parameters);
            Account a = Signed(session, request.userId);
            ErrorMessage error = a == null ? ErrorMessage.THERE_IS_NO_PLAYER : ErrorMessage.NONE;
            int[] removed = new int[0];
            if (a != null && request.mailNoArray != null)
            {
                removed = a.Mails.Where(m => m.hasRead && request.mailNoArray.Contains(m.mailNo)).Select(m => m.mailNo).ToArray();
                a.Mails.RemoveAll(m => removed.Contains(m.mailNo));
            }
            Send(session, OperationCode.DeleteMail, DeleteMailResponseParameters.GetParameters(new DeleteMailResponse { result = Result(error), message = error, mailNoArray = removed }));
        }

        // At most 42 gifts fit the reply's byte keys.
        void OnGiftbox(Session session, Dictionary<byte, object> parameters)
        {
            Account a = Signed(session, GiftboxRequestParameters.GetRequest(parameters).userId);
            GiftboxResponse response = new GiftboxResponse { result = OperationResult.FAIL, message = ErrorMessage.THERE_IS_NO_PLAYER, giftArray = new GiftInfo[0] };
            if (a != null)
            {
                response = new GiftboxResponse { giftArray = a.Gifts.Take(42).ToArray() };
            }
            Send(session, OperationCode.Giftbox, GiftboxResponseParameters.GetParameters(response));
        }

        // Claims the listed gifts into the wallet; answers the numbers claimed.
        void OnGetGift(Session session, Dictionary<byte, object> parameters)
        {
            GetGiftRequest request = GetGiftRequestParameters.GetRequest(parameters);
            Account a = Signed(session, request.userId);
            int[] asked = request.giftNoArray ?? new int[0];
            GiftInfo[] claimed = a == null ? new GiftInfo[0] : a.Gifts.Where(g => asked.Contains(g.giftNo)).ToArray();
            foreach (GiftInfo gift in claimed)
            {
                a.Give(gift.itemKind, gift.itemCnt);
                a.ClaimedGifts.Add(gift.giftNo);
            }
            a?.Gifts.RemoveAll(g => asked.Contains(g.giftNo));
            ErrorMessage error = a == null ? ErrorMessage.THERE_IS_NO_PLAYER
                : claimed.Length > 0 ? ErrorMessage.NONE
                : asked.Any(a.ClaimedGifts.Contains) ? ErrorMessage.ALREADY_RECEIVED : ErrorMessage.EMPTY;
            GetGiftResponse response = new GetGiftResponse { result = Result(error), message = error, giftNoArray = claimed.Select(g => g.giftNo).ToArray() };
            Send(session, OperationCode.GetGift, GetGiftResponseParameters.GetParameters(response));
        }

        static long RankValue(Account account, RankingKind kind)
        {
            // HOOLA_CNT, a count from another game, is kept as the number of wins.
            return kind == RankingKind.BEST_OWN_GOLD ? account.BestOwnGold : kind == RankingKind.BEST_WIN_GOLD ? account.BestWinGold : account.WinCnt;
        }

        // The top 50 accounts of the kind, best first, and the asker's place among all.
        void OnRanking(Session session, Dictionary<byte, object> parameters)
        {
            RankingRequest request = RankingRequestParameters.GetRequest(parameters);
            Account a = Signed(session, request.userId);
            ErrorMessage error = a == null ? ErrorMessage.THERE_IS_NO_PLAYER
                : request.kind == RankingKind.NONE ? ErrorMessage.INVALID_VALUE : ErrorMessage.NONE;
            RankingResponse response = new RankingResponse { result = Result(error), message = error, kind = request.kind, rankArray = new RankInfo[0] };
            if (error == ErrorMessage.NONE)
            {
                List<Account> ranked = Accounts.Values.Where(x => x.Nickname.Length > 0)
                    .OrderByDescending(x => RankValue(x, request.kind)).ThenBy(x => x.UserId).ToList();
                response.myRank = ranked.IndexOf(a) + 1;
                response.rankArray = ranked.Take(50).Select(x => new RankInfo
                {
                    illustNum = x.PoType == PortraitType.ILLUST ? x.IllustNum : 0,
                    picURL = x.PicURL,
                    nickname = x.Nickname,
                    rankData = RankValue(x, request.kind),
                }).ToArray();
            }
            Send(session, OperationCode.Ranking, RankingResponseParameters.GetParameters(response));
        }

        // The account's hands, newest first, as many as the reply's byte keys hold.
        void OnScore(Session session, Dictionary<byte, object> parameters)
        {
            Account a = Signed(session, ScoreRequestParameters.GetRequest(parameters).userId);
            ErrorMessage error = a == null ? ErrorMessage.THERE_IS_NO_PLAYER : ErrorMessage.NONE;
            List<SimpleScore> records = new List<SimpleScore>();
            int keys = 3;
            for (int i = (a == null ? 0 : a.Records.Count) - 1; i >= 0 && keys + 2 + 2 * a.Records[i].nsArray.Length <= 255; i--)
            {
                keys += 2 + 2 * a.Records[i].nsArray.Length;
                records.Add(a.Records[i]);
            }
            ScoreResponse response = new ScoreResponse { result = Result(error), message = error, scoreArray = records.ToArray() };
            Send(session, OperationCode.Score, ScoreResponseParameters.GetParameters(response));
        }

        void OnUseCoupon(Session session, Dictionary<byte, object> parameters)
        {
            UseCouponRequest request = UseCouponRequestParameters.GetRequest(parameters);
            Account a = Signed(session, request.userId);
            Coupon coupon = ServerData.Coupons.FirstOrDefault(c => c.Code == request.couponCode);
            ErrorMessage error = a == null ? ErrorMessage.THERE_IS_NO_PLAYER
                : string.IsNullOrEmpty(request.couponCode) ? ErrorMessage.EMPTY
                : coupon == null ? ErrorMessage.WRONG_COUPON_CODE
                : a.UsedCoupons.Contains(coupon.Code) ? ErrorMessage.ALREADY_USED_CODE
                : coupon.OnceOnly && usedOnceCoupons.Contains(coupon.Code) ? ErrorMessage.ONLY_ONE_USE : ErrorMessage.NONE;
            if (error == ErrorMessage.NONE)
            {
                a.UsedCoupons.Add(coupon.Code);
                if (coupon.OnceOnly)
                {
                    usedOnceCoupons.Add(coupon.Code);
                }
                a.AddGift(GiftKind.COUPON, "쿠폰 " + coupon.Code, coupon.Kind, coupon.Count);
            }
            Send(session, OperationCode.UseCoupon, UseCouponResponseParameters.GetParameters(new UseCouponResponse { result = Result(error), message = error }));
        }
    }
}
