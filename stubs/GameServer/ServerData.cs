// Part of the game server stand-in: the data the server holds (catalogue, events, attendance
// rewards, coupons, a new account's wallet), in the game's own protocol structs.
using System;

namespace GameServer
{
    public class Coupon
    {
        public string Code;
        public ItemKind Kind;
        public long Count;
        // A once-only code may be used by one account in all; any other by each account once.
        public bool OnceOnly;
    }

    public static class ServerData
    {
        // A new account starts under the 10,000 gold at which the lobby asks FreeCharge.
        public const long StartGold = 5000;
        public const int StartDia = 30;
        public const int StartFreeCharges = 3;
        public const long FreeChargeGold = 1000000;
        public const int GiftDays = 30;
        public const long StartJackpot = 1000000000;
        public const long StartJackpot2 = 500000000;

        // Items 1-21 as GlobalManager.Init names them: 1-7 diamonds for real money (price in won,
        // product ids as IAPManager configures them), the rest for diamonds.
        public static readonly StoreItem[] Catalogue =
        {
            Cash(1, 10, 0, 1100, 1),
            Cash(2, 30, 3, 3300, 3),
            Cash(3, 50, 7, 5500, 5),
            Cash(4, 100, 20, 11000, 10),
            Cash(5, 300, 75, 33000, 30),
            Cash(6, 500, 150, 55000, 50),
            Cash(7, 1000, 400, 110000, 100),
            Item(8, ItemKind.GOLD, 5000000000, 10),
            Item(9, ItemKind.GOLD, 10000000000, 20),
            Item(10, ItemKind.GOLD, 25000000000, 50),
            Item(11, ItemKind.GOLD, 50000000000, 100),
            Item(12, ItemKind.GOLD, 75000000000, 150),
            Item(13, ItemKind.GOLD, 100000000000, 200),
            Item(14, ItemKind.SCORE_RESET, 1, 10),
            Item(15, ItemKind.NICKNAME_CHANGE, 1, 10),
            Item(16, ItemKind.DOUBLE_TALISMAN, 10, 10),
            Item(17, ItemKind.DOUBLE_TALISMAN, 20, 20),
            Item(18, ItemKind.DOUBLE_TALISMAN, 50, 45),
            Item(19, ItemKind.DOUBLE_TALISMAN, 100, 90),
            Item(20, ItemKind.DOUBLE_TALISMAN, 200, 170),
            Item(21, ItemKind.DOUBLE_TALISMAN, 500, 400),
        };

        // GameEventInfo answers with those whose period holds now; BONUS_DIA is over.
        public static readonly GameEventInfo[] Events =
        {
            Event(GameEventKind.OPEN, new DateTime(2025, 1, 1), new DateTime(2099, 12, 31)),
            Event(GameEventKind.JACKPOT2, new DateTime(2025, 1, 1), new DateTime(2099, 12, 31)),
            Event(GameEventKind.JANGSA, new DateTime(2025, 1, 1), new DateTime(2099, 12, 31)),
            Event(GameEventKind.BONUS_DIA, new DateTime(2024, 1, 1), new DateTime(2024, 1, 31)),
        };

        // Day 1 to 28; the 28th check also gives AttendLast.
        public static readonly AttendItem[] AttendRewards = MakeAttendRewards();
        public static readonly AttendItem[] AttendLast =
        {
            new AttendItem { day = 28, kind = ItemKind.DIA, count = 50 },
            new AttendItem { day = 28, kind = ItemKind.GOLD, count = 10000000000 },
        };

        public static readonly Coupon[] Coupons =
        {
            new Coupon { Code = "WELCOME", Kind = ItemKind.GOLD, Count = 1000000 },
            new Coupon { Code = "DIAMOND", Kind = ItemKind.DIA, Count = 10 },
            new Coupon { Code = "FIRSTONE", Kind = ItemKind.NICKNAME_CHANGE, Count = 1, OnceOnly = true },
        };

        static StoreItem Cash(int itemNo, long count1, long count2, long price, long bonusCount)
        {
            return new StoreItem { itemNo = itemNo, kind = ItemKind.DIA, count1 = count1, count2 = count2, price = price, productId = "cash" + itemNo, bonusCount = bonusCount };
        }

        static StoreItem Item(int itemNo, ItemKind kind, long count1, long price)
        {
            return new StoreItem { itemNo = itemNo, kind = kind, count1 = count1, price = price, productId = string.Empty };
        }

        // The period runs from the first day's start to the last day's end.
        static GameEventInfo Event(GameEventKind kind, DateTime first, DateTime last)
        {
            return new GameEventInfo { kind = kind, startTime = first, endTime = last.AddDays(1).AddSeconds(-1) };
        }

        // A week's cycle: gold on most days, diamonds on the 7th, tickets and talismans between.
        static AttendItem[] MakeAttendRewards()
        {
            ItemKind[] kinds = { ItemKind.GOLD, ItemKind.GOLD, ItemKind.DOUBLE_TALISMAN, ItemKind.GOLD, ItemKind.SCORE_RESET, ItemKind.NICKNAME_CHANGE, ItemKind.DIA };
            long[] counts = { 1000000, 2000000, 1, 5000000, 1, 1, 5 };
            AttendItem[] items = new AttendItem[28];
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = new AttendItem { day = i + 1, kind = kinds[i % 7], count = counts[i % 7] * (i / 7 + 1) };
            }
            return items;
        }
    }
}
