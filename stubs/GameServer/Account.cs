// Part of the game server stand-in: one player's account, kept in memory. Mail, gifts and records
// use the game's own protocol structs.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public class Account
    {
        public int UserId;
        // The login key: the ID type and the generalId, authCode or accessToken that came with it.
        public IdType IdType;
        public string LoginId;
        // Empty until NicknameRegi succeeds; a login before that is FIRST_LOGIN again.
        public string Nickname = string.Empty;
        public string PicURL;
        public int RoomId;

        public long Gold = ServerData.StartGold;
        public int Dia = ServerData.StartDia;
        public long LossGold;
        public long BestOwnGold = ServerData.StartGold;
        public long BestWinGold;
        public int WinCnt;
        public int DefeatCnt;
        public int FreeChargeCnt = ServerData.StartFreeCharges;
        public int NickChangeCnt;
        public int ScoreResetCnt;
        public int DoubleTalismanCnt;

        public PortraitType PoType = PortraitType.PICTURE;
        public int IllustNum = 1;
        public int VoiceNum = 1;
        public int CardNum = 1;

        // Set by PersonalAuth; AllowIAP lets a Google or Facebook account pay only after it.
        public bool IsAuthenticated;
        public int AttendDay;
        public DateTime AttendTime = DateTime.MinValue;
        public HashSet<string> UsedCoupons = new HashSet<string>();

        public List<MailInfo> Mails = new List<MailInfo>();
        // Unclaimed gifts; a claimed gift's number moves to ClaimedGifts.
        public List<GiftInfo> Gifts = new List<GiftInfo>();
        public HashSet<int> ClaimedGifts = new HashSet<int>();
        // Hands played, oldest first: the time and each player's nickname and gold change.
        public List<SimpleScore> Records = new List<SimpleScore>();

        int lastMailNo;
        int lastGiftNo;

        /// <summary>
        /// Changes gold by amount and keeps BestOwnGold up to date.
        /// </summary>
        public void AddGold(long amount)
        {
            Gold += amount;
            BestOwnGold = Math.Max(BestOwnGold, Gold);
        }

        /// <summary>
        /// Puts count of an item into the wallet, as a purchase or a claimed gift does.
        /// </summary>
        public void Give(ItemKind kind, long count)
        {
            switch (kind)
            {
                case ItemKind.FREE_DIA:
                case ItemKind.DIA:
                    Dia += (int)count;
                    break;
                case ItemKind.GOLD:
                    AddGold(count);
                    break;
                case ItemKind.SCORE_RESET:
                    ScoreResetCnt += (int)count;
                    break;
                case ItemKind.NICKNAME_CHANGE:
                    NickChangeCnt += (int)count;
                    break;
                case ItemKind.DOUBLE_TALISMAN:
                    DoubleTalismanCnt += (int)count;
                    break;
            }
        }

        public void AddMail(string title, string content)
        {
            Mails.Add(new MailInfo { mailNo = ++lastMailNo, rcvTime = DateTime.Now, title = title, content = content });
        }

        public void AddGift(GiftKind giftKind, string content, ItemKind itemKind, long count)
        {
            Gifts.Add(new GiftInfo
            {
                giftNo = ++lastGiftNo,
                giftKind = giftKind,
                content = content,
                itemKind = itemKind,
                itemCnt = count,
                endTime = DateTime.Now.AddDays(ServerData.GiftDays),
            });
        }
    }
}
