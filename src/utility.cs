/*
 * Static helpers that format money in Korean units (만, 억, 조, 경, each 10,000 times the previous),
 * group digits with commas, build card sprite keys, and look up room fee and entry-requirement
 * tables by room kind and game mode. Both money formatters try the largest unit first and return
 * from the first unit whose quotient is nonzero, so only that leading unit and the units just
 * below it appear.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

using Hashtable = ExitGames.Client.Photon.Hashtable;

public class Utility
{
    /// <summary>
    /// 게임에서 사용하는 단위 표기대로 돈을 표기합니다
    /// </summary>
    public static string GetMoneyString(long lngNumber, bool isUpValue = false)
    {
        string strResult = string.Empty;

        // 경
        long long_10000000000000000 = 10000000000000000;

        // 조
        long long_1000000000000 = 1000000000000;

        // 억
        long long_100000000 = 100000000;

        // 만
        long long_10000 = 10000;

        // numerator holds the count of the current unit, denominator the amount left below it, and
        // denominatorRemainder that leftover expressed in the next smaller unit.
        long numerator = 0;
        long denominator = 0;
		long denominatorRemainder = 0;

        // 경 단위로 제일 큰 유닛으로 나눔
        numerator = lngNumber / long_10000000000000000;

        // A nonzero quotient makes this the leading unit; for example, 30,000,000,000,000,000
        // gives numerator 3 and takes this branch.
        if (numerator != 0)
        {
			denominator = lngNumber - (numerator * long_10000000000000000);
			denominatorRemainder = denominator / long_1000000000000;

			// With isUpValue only the leading unit is kept, so 3경 5조 becomes 3경; without it, a
			// zero second unit is also dropped.
			if (denominatorRemainder == 0 || isUpValue)
				strResult = string.Format("{0}경", numerator);
			else
				strResult = string.Format("{0}경 {1}조", numerator, denominatorRemainder);

			return strResult;
        }

        // 조 단위로 가장 큰 유닛으로 나눔
        numerator = lngNumber / long_1000000000000;

        // Reached only for values below 1경; the second unit shown here is 억.
        if (numerator != 0)
        {
			denominator =
				lngNumber - (numerator * long_1000000000000);
			denominatorRemainder =
				denominator / long_100000000;

			if (denominatorRemainder == 0 || isUpValue)
				strResult = string.Format("{0}조", numerator, denominatorRemainder);
			else
				strResult = string.Format("{0}조 {1}억", numerator, denominatorRemainder);

			return strResult;
        }

        // 억 단위로 가장 큰 유닛으로 나눔
        numerator = lngNumber / long_100000000;

        // Trace for 123,456,789: the 경 and 조 quotients are 0, and here numerator is 1, denominator
        // is 23,456,789 and the remainder is 2345, giving "1억 2345만" ("1억" with isUpValue); the
        // 6789 below is dropped.
        if (numerator != 0)
        {
			denominator =
				lngNumber - (numerator * long_100000000);
			denominatorRemainder =
				denominator / long_10000;

			if (denominatorRemainder == 0 || isUpValue)
				strResult = string.Format("{0}억", numerator);
			else
				strResult = string.Format("{0}억 {1}만", numerator, denominatorRemainder);

			return strResult;
        }

        // 만 단위는 절삭해서 만 단위로 표기
        numerator = lngNumber / long_10000;

        // Below 1억 the second part is the raw leftover; for example, 12,345 gives "1만 2345" and
        // 50,000 gives "5만".
        if (numerator != 0)
        {
			denominator =
				lngNumber - (numerator * long_10000);
			denominatorRemainder =
				denominator;

			if (denominatorRemainder == 0 || isUpValue)
				strResult = string.Format("{0}만", numerator);
			else
				strResult = string.Format("{0}만 {1}", numerator, denominatorRemainder);

			return strResult;
        }

        // Values under 10,000, including zero, are printed as the plain number; for example, 999
        // gives "999".
        strResult = string.Format("{0}", lngNumber);

        return strResult;
    }
    /// <summary>
    /// Works like GetMoneyString but shows up to three units: the leading unit followed by the next
    /// two whenever they are nonzero, with no rounding option. Digits below the third unit are
    /// dropped, and a zero middle unit is skipped while the third is still appended.
    /// </summary>
    public static string GetThreeUnitMoneyString(long lngNumber)
    {
        string strResult = string.Empty;

        // 경
        long long_10000000000000000 = 10000000000000000;

        // 조
        long long_1000000000000 = 1000000000000;

        // 억
        long long_100000000 = 100000000;

        // 만
        long long_10000 = 10000;

        long numerator = 0;
        long denominator = 0;
        long denominatorRemainder = 0;		// 나머지 연산을 이렇게 표현하므로 앞으로 이 변수명을 일관성 있게 적용하여 사용할 것

        // 경 단위로 제일 큰 유닛으로 나눔
        numerator = lngNumber / long_10000000000000000;

        if (numerator != 0)
        {
            strResult = string.Format("{0}경", numerator);

            denominator = lngNumber - (numerator * long_10000000000000000);
            denominatorRemainder = denominator / long_1000000000000;

            if (denominatorRemainder != 0)
                strResult = string.Format("{0} {1}조", strResult, denominatorRemainder);

            // Subtracting both the leading and the second amounts leaves what is counted in the
            // third unit, 억.
            denominator = lngNumber - (numerator * long_10000000000000000) - (denominatorRemainder * long_1000000000000);
            denominatorRemainder = denominator / long_100000000;

            if (denominatorRemainder != 0)
                strResult = string.Format("{0} {1}억", strResult, denominatorRemainder);

            return strResult;
        }

        // 조 단위로 가장 큰 유닛으로 나눔
        numerator = lngNumber / long_1000000000000;

        if (numerator != 0)
        {
            // Trace for 1,234,567,890,123: numerator 1 and remainder 2345 give "1조 2345억", and the
            // leftover 67,890,123 adds "6789만"; the final 0123 is dropped.
            strResult = string.Format("{0}조", numerator);

            denominator =
                lngNumber - (numerator * long_1000000000000);
            denominatorRemainder =
                denominator / long_100000000;

            // If the 억 part is zero it is skipped but the 만 part still follows; for example,
            // 1,000,000,050,000 gives "1조 5만".
            if (denominatorRemainder != 0)
                strResult = string.Format("{0} {1}억", strResult, denominatorRemainder);

            denominator =
                lngNumber - (numerator * long_1000000000000) - (denominatorRemainder * long_100000000);
            denominatorRemainder =
                denominator / long_10000;

            if (denominatorRemainder != 0)
                strResult = string.Format("{0} {1}만", strResult, denominatorRemainder);

            return strResult;
        }

        // 억 단위로 가장 큰 유닛으로 나눔
        numerator = lngNumber / long_100000000;

        if (numerator != 0)
        {
            // Here the third part is the raw leftover, so 123,456,789 gives "1억 2345만 6789".
            strResult =
               string.Format("{0}억", numerator);

            denominator =
                lngNumber - (numerator * long_100000000);
            denominatorRemainder =
                denominator / long_10000;

            if (denominatorRemainder != 0)
                strResult = string.Format("{0} {1}만", strResult, denominatorRemainder);

            denominator =
                lngNumber - (numerator * long_100000000) - (denominatorRemainder * long_10000);
            denominatorRemainder =
                denominator;

            if (denominatorRemainder != 0)
                strResult = string.Format("{0} {1}", strResult, denominatorRemainder);

            return strResult;
        }

        // 만 단위는 절삭해서 만 단위로 표기
        numerator = lngNumber / long_10000;
        if (numerator != 0)
        {
            // Below 1억 only two parts exist; for example, 12,345 gives "1만 2345".
            strResult =
                string.Format("{0}만", numerator);

            denominator =
                lngNumber - (numerator * long_10000);
            denominatorRemainder =
                denominator;

            if (denominatorRemainder != 0)
                strResult = string.Format("{0} {1}", strResult, denominatorRemainder);

            return strResult;
        }

        strResult = string.Format("{0}", lngNumber);

        return strResult;
    }
	/// <summary>
	/// Groups digits with the current culture's separator; for example, 1234567 gives "1,234,567".
	/// </summary>
	public static string GetLongToString(long number)
    {
        string strValue = string.Format("{0:#,###}", number);

        // The #,### pattern prints nothing for zero, so this check returns "0" instead of an empty
        // string.
        if (strValue == string.Empty) return "0";

        return strValue;
    }
	/// <summary>
	/// Same as GetLongToString, for int values.
	/// </summary>
	public static string GetIntToString(int number)
    {
        string strValue = string.Format("{0:#,###}", number);

        if (strValue == string.Empty) return "0";

        return strValue;
    }

    /// <summary>
    /// A null card yields "card_back"; otherwise month and pattern are joined by an underscore, so
    /// month 3 with pattern 1 gives "3_1".
    /// </summary>
    public static string GetCardKey(SutdaCard card)
    {
        if (card == null)
            return "card_back";
        else
            return string.Format("{0}_{1}", card.month, card.pattern);
    }

    //방 정보에 따른 방 입장료 체크 [캐쉬 가격]
    public static long GetRoomMoneyByRoomKind(RoomKind kind, GameMode mode)
    {
        // Stays 0 for any mode other than NONE and GODORI; an unlisted room kind in either table
        // returns -1 instead.
        long value = 0;

        // Fees rise with the room kind. GODORI charges less than NONE in every listed room except
        // ROOM5, where both are 10,000,000.
        if (mode == GameMode.NONE)
        {
            switch (kind)
            {
                case RoomKind.ROOM1:
                    value = 10000; 
                    break;
                case RoomKind.ROOM2:
                    value = 100000; 
                    break;
                case RoomKind.ROOM3:
                    value = 1000000; 
                    break;
                case RoomKind.ROOM4:
                    value = 5000000; 
                    break;
                case RoomKind.ROOM5:
                    value = 10000000; 
                    break;
                case RoomKind.ROOM6:
                    value = 100000000; 
                    break;
                default:
                    value = -1; 
                    break;
            }
        }
        else if (mode == GameMode.GODORI)
        {
            switch (kind)
            {
                case RoomKind.ROOM1:
                    value = 5000; 
                    break;
                case RoomKind.ROOM2:
                    value = 10000;
                    break;
                case RoomKind.ROOM3:
                    value = 100000;
                    break;
                case RoomKind.ROOM4:
                    value = 1000000;
                    break;
                case RoomKind.ROOM5:
                    value = 10000000;
                    break;
                case RoomKind.ROOM6:
                    value = 50000000;
                    break;
                default:
                    value = -1;
                    break;
            }
        }

        return value;
    }

    //방 정보에 따른 방 입장 조건 체크 [가진 돈]
    public static long GetNeedRoomMoneyByRoomKind(RoomKind kind, GameMode mode)
    {
        // Same fallback as the fee table: 0 for other modes and -1 for unlisted kinds.
        long value = 0;

        // The two mode tables differ only in ROOM1 (10,000 versus 5,000). ROOM6's 5,000,000,000
        // does not fit in an int, so the long return type matters.
        if (mode == GameMode.NONE)
        {
            switch (kind)
            {
                case RoomKind.ROOM1:
                    value = 10000;
                    break;
                case RoomKind.ROOM2:
                    value = 10000000;
                    break;
                case RoomKind.ROOM3:
                    value = 100000000;
                    break;
                case RoomKind.ROOM4:
                    value = 300000000;
                    break;
                case RoomKind.ROOM5:
                    value = 1000000000;
                    break;
                case RoomKind.ROOM6:
                    value = 5000000000;
                    break;
                default:
                    value = -1;
                    break;
            }
        }
        else if (mode == GameMode.GODORI)
        {
            switch (kind)
            {
                case RoomKind.ROOM1:
                    value = 5000;
                    break;
                case RoomKind.ROOM2:
                    value = 10000000;
                    break;
                case RoomKind.ROOM3:
                    value = 100000000;
                    break;
                case RoomKind.ROOM4:
                    value = 300000000;
                    break;
                case RoomKind.ROOM5:
                    value = 1000000000;
                    break;
                case RoomKind.ROOM6:
                    value = 5000000000;
                    break;
                default:
                    value = -1;
                    break;
            }
        }

        return value;
    }
}
