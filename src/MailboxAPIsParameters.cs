/*
 * Converts mailbox, gift, attendance and ad-reward packets to and from a Dictionary<byte, object>
 * whose keys are consecutive bytes starting at 0, so a field is known only by its position. Each
 * static class pairs an encoder, GetParameters, with a decoder, GetRequest or GetResponse, and
 * both must add and read fields in exactly the same order for a round trip to work. Arrays are
 * written as a length entry followed by each element's fields in turn. DateTime values travel as
 * strings formatted with DataFormat.DATETIME and are parsed back with Convert.ToDateTime. Decoders
 * test ContainsKey only on header fields; entries inside an array loop are read without a check.
 */
using System;
using System.Collections.Generic;

//=====================================================================================//
//                                                                                     //
//                    우편함 가져오기 API를 위한 패킷 변환 클래스                      //
//                                                                                     //
//=====================================================================================//
public static class MailboxResponseParameters
{
    //=================================================================================//
    public static Dictionary<byte, object> GetParameters(MailboxResponse
        packet)
    {
        // Keys are bytes, so one packet has room for at most 256 entries; past 255 the
        // post-increment wraps to 0 in an unchecked build, and the next Add throws
        // ArgumentException because key 0 already exists. With three header entries and five per
        // mail, 3 + 5 × 50 = 253 entries fit, while 51 mails need 258.
        byte key = 0;
        Dictionary<byte, object> element = new Dictionary<byte, object>();

        element.Add(key++, packet.result);
        element.Add(key++, packet.message);
        // The length entry tells the decoder how many five-entry mail groups follow. An empty
        // array writes 0 and nothing after it, and a null array throws NullReferenceException
        // here.
        element.Add(key++, packet.mailArray.Length);

        MailInfo mailInfo;
        for (int i = 0; i < packet.mailArray.Length; i++)
        {
            mailInfo = packet.mailArray[i];

            element.Add(key++, mailInfo.mailNo);
            // The received time becomes a string in the DataFormat.DATETIME pattern, so that
            // pattern has to be one that Convert.ToDateTime in GetResponse can parse under the
            // decoding side's culture.
            element.Add(key++, mailInfo.rcvTime.ToString(DataFormat.DATETIME));
            element.Add(key++, mailInfo.title);
            element.Add(key++, mailInfo.content);
            element.Add(key++, mailInfo.hasRead);
        }

        return element;
    }
    //=================================================================================//
    public static MailboxResponse GetResponse(Dictionary<byte, object> element)
    {
        // key advances only when a field is found, so at the first missing key every later
        // ContainsKey test asks for that same absent key. Decoding therefore stops at the first
        // gap, and the remaining fields keep the values the new packet starts with; a dictionary
        // holding only key 0 sets result and nothing else.
        byte key = 0;
        MailboxResponse packet = new MailboxResponse();

        if (element.ContainsKey(key))
            packet.result = (OperationResult)element[key++];
        if (element.ContainsKey(key))
            packet.message = (ErrorMessage)element[key++];
        if (element.ContainsKey(key))
        {
            // The unboxing casts need the exact boxed type: a count stored as a long or short
            // throws InvalidCastException rather than being converted.
            int count = (int)element[key++];
            // The count is used as sent. A negative value makes this array creation throw
            // OverflowException, and a value larger than the entries present throws
            // KeyNotFoundException inside the loop.
            packet.mailArray = new MailInfo[count];

            MailInfo mailInfo;
            for (int i = 0; i < count; i++)
            {
                mailInfo = new MailInfo();

                // Each iteration consumes five consecutive keys in the order GetParameters wrote
                // them: number, received time, title, content and read flag. With a count of 2 the
                // mails occupy keys 3–7 and 8–12.
                mailInfo.mailNo = (int)element[key++];
                // Convert.ToDateTime parses with the current culture, and a string it cannot read
                // throws FormatException; the (string) cast also requires the entry to be a
                // string.
                mailInfo.rcvTime = Convert.ToDateTime((string)element[key++]);
                mailInfo.title = (string)element[key++];
                mailInfo.content = (string)element[key++];
                mailInfo.hasRead = (bool)element[key++];

                packet.mailArray[i] = mailInfo;
            }
        }

        return packet;
    }
}


//=====================================================================================//
//                                                                                     //
//                            읽은 상태로 표시 API를 위한 패킷 변환 클래스                               //
//                                                                                     //
//=====================================================================================//
public static class ReadMailRequestParameters
{
    //============================================================//
    public static Dictionary<byte, object> GetParameters(ReadMailRequest
    packet)
    {
        byte key = 0;
        Dictionary<byte, object> element = new Dictionary<byte, object>();

        // There are two fixed entries, userId at key 0 and mailNo at key 1, and GetRequest reads
        // them in that order.
        element.Add(key++, packet.userId);
        element.Add(key++, packet.mailNo);

        return element;
    }
    //============================================================//
    public static ReadMailRequest GetRequest(Dictionary<byte, object> element)
    {
        byte key = 0;
        ReadMailRequest packet = new ReadMailRequest();

        // If key 0 is missing, neither field is read, because key stays 0 and the second test also
        // asks for key 0. A dictionary holding only key 1 therefore yields a packet with both
        // fields at their defaults.
        if (element.ContainsKey(key))
            packet.userId = (int)element[key++];
        if (element.ContainsKey(key))
            packet.mailNo = (int)element[key++];

        return packet;
    }
}

//=====================================================================================//
//                                                                                     //
//                            읽은 상태로 표시 API를 위한 패킷 변환 클래스                               //
//                                                                                     //
//=====================================================================================//
public static class ReadMailResponseParameters
{
    //============================================================//
    public static Dictionary<byte, object> GetParameters(ReadMailResponse
    packet)
    {
        byte key = 0;
        Dictionary<byte, object> element = new Dictionary<byte, object>();

        // result, message and mailNo sit at keys 0, 1 and 2.
        element.Add(key++, packet.result);
        element.Add(key++, packet.message);
        element.Add(key++, packet.mailNo);

        return element;
    }
    //============================================================//
    public static ReadMailResponse GetResponse(Dictionary<byte, object> element)
    {
        byte key = 0;
        ReadMailResponse packet = new ReadMailResponse();

        // The same gap rule applies here: each field is read only if every earlier key was
        // present.
        if (element.ContainsKey(key))
            packet.result = (OperationResult)element[key++];
        if (element.ContainsKey(key))
            packet.message = (ErrorMessage)element[key++];
        if (element.ContainsKey(key))
            packet.mailNo = (int)element[key++];

        return packet;
    }
}

//=====================================================================================//
//                                                                                     //
//                          우편함 삭제 API를 위한 패킷 변환 클래스                    //
//                                                                                     //
//=====================================================================================//
public static class DeleteMailRequestParameters
{
    //============================================================//
    public static Dictionary<byte, object> GetParameters(
        DeleteMailRequest packet)
    {
        byte key = 0;
        Dictionary<byte, object> element = new Dictionary<byte, object>();

        // userId is at key 1's predecessor, key 0, and the count of mail numbers is at key 1. One
        // key per mail number follows from key 2, so at most 254 numbers fit in the byte key
        // range.
        element.Add(key++, packet.userId);
        element.Add(key++, packet.mailNoArray.Length);

        foreach (int mailNo in packet.mailNoArray)
            element.Add(key++, mailNo);

        return element;
    }
    //============================================================//
    public static DeleteMailRequest GetRequest(Dictionary<byte, object> element)
    {
        byte key = 0;
        DeleteMailRequest packet = new DeleteMailRequest();

        // A missing key 0 skips both userId and the list, leaving mailNoArray as the new packet
        // has it.
        if (element.ContainsKey(key))
            packet.userId = (int)element[key++];
        if (element.ContainsKey(key))
        {
            int count = (int)element[key++];
            // The count must not exceed the entries left after the header. With userId, a count of
            // 3 and three numbers, the dictionary has 5 entries and key is 2 after reading the
            // count, so 3 ≤ 5 − 2 passes, while a count of 4 fails. A negative count is rejected
            // here before it reaches the allocation. The test compares only sizes, so entries
            // stored under other keys still end in KeyNotFoundException in the loop.
            if (count < 0 || count > element.Count - key)
                throw new ArgumentOutOfRangeException("element");

            packet.mailNoArray = new int[count];
            // Mail numbers come from keys 2 through count + 1, in the order they had in
            // mailNoArray.
            for (int i = 0; i < count; i++)
                packet.mailNoArray[i] = (int)element[key++];
        }

        return packet;
    }
}


//=====================================================================================//
//                                                                                     //
//                          우편함 삭제 API를 위한 패킷 변환 클래스                    //
//                                                                                     //
//=====================================================================================//
public static class DeleteMailResponseParameters
{
    //============================================================//
    public static Dictionary<byte, object> GetParameters(
        DeleteMailResponse packet)
    {
        byte key = 0;
        Dictionary<byte, object> element = new Dictionary<byte, object>();

        // The mail numbers are written after result and message in the same count-then-items
        // layout as the request, so the count is at key 2 and the items start at key 3.
        element.Add(key++, packet.result);
        element.Add(key++, packet.message);
        element.Add(key++, packet.mailNoArray.Length);

        foreach (int mailNo in packet.mailNoArray)
            element.Add(key++, mailNo);

        return element;
    }
    //============================================================//
    public static DeleteMailResponse GetResponse(Dictionary<byte, object> element)
    {
        byte key = 0;
        DeleteMailResponse packet = new DeleteMailResponse();

        if (element.ContainsKey(key))
            packet.result = (OperationResult)element[key++];
        if (element.ContainsKey(key))
            packet.message = (ErrorMessage)element[key++];
        if (element.ContainsKey(key))
        {
            // This count is taken as sent. A negative value throws OverflowException at the
            // allocation, and a value too large for the dictionary throws KeyNotFoundException in
            // the loop.
            int count = (int)element[key++];

            packet.mailNoArray = new int[count];
            for (int i = 0; i < count; i++)
                packet.mailNoArray[i] = (int)element[key++];
        }

        return packet;
    }
}

//=====================================================================================//
//                                                                                     //
//                          선물함 가져오기 API를 위한 패킷 변환 클래스                //
//                                                                                     //
//=====================================================================================//
public static class GiftboxRequestParameters
{
    //============================================================//
    public static Dictionary<byte, object> GetParameters(GiftboxRequest
        packet)
    {
        byte key = 0;
        Dictionary<byte, object> element = new Dictionary<byte, object>();

        // userId is the only entry, at key 0.
        element.Add(key++, packet.userId);

        return element;
    }
    //============================================================//
    public static GiftboxRequest GetRequest(Dictionary<byte, object> element)
    {
        byte key = 0;
        GiftboxRequest packet = new GiftboxRequest();

        // A missing key 0 leaves userId at its default rather than failing.
        if (element.ContainsKey(key))
            packet.userId = (int)element[key++];

        return packet;
    }
}

/// <summary>
/// Encodes and decodes the gift list: result, message and gift count come first, then six entries
/// per gift. Because each gift takes six keys, 3 + 6 × 42 = 255 entries fit, and a 43rd gift would
/// run past key 255.
/// </summary>
public static class GiftboxResponseParameters
{
    //============================================================//
    public static Dictionary<byte, object> GetParameters(GiftboxResponse
        packet)
    {
        byte key = 0;
        Dictionary<byte, object> element = new Dictionary<byte, object>();

        element.Add(key++, packet.result);
        element.Add(key++, packet.message);
        element.Add(key++, packet.giftArray.Length);

        GiftInfo gift;
        for (int i = 0; i < packet.giftArray.Length; i++)
        {
            gift = packet.giftArray[i];

            element.Add(key++, gift.giftNo);
            // Each value is boxed with its field's own type, and GetResponse unboxes them as
            // GiftKind, ItemKind and long. The field types must match those casts exactly, or
            // decoding throws InvalidCastException.
            element.Add(key++, gift.giftKind);
            element.Add(key++, gift.content);
            element.Add(key++, gift.itemKind);
            element.Add(key++, gift.itemCnt);
            // The expiry time travels as a DataFormat.DATETIME string, like the mail received
            // time.
            element.Add(key++, gift.endTime.ToString(DataFormat.DATETIME));
        }

        return element;
    }
    //============================================================//
    public static GiftboxResponse GetResponse(Dictionary<byte, object> element)
    {
        byte key = 0;
        GiftboxResponse packet = new GiftboxResponse();

        if (element.ContainsKey(key))
            packet.result = (OperationResult)element[key++];
        if (element.ContainsKey(key))
            packet.message = (ErrorMessage)element[key++];
        if (element.ContainsKey(key))
        {
            int count = (int)element[key++];
            packet.giftArray = new GiftInfo[count];

            GiftInfo gift;
            for (int i = 0; i < count; i++)
            {
                gift = new GiftInfo();

                // Each gift takes six keys in write order, so two gifts occupy keys 3–8 and 9–14.
                gift.giftNo = (int)element[key++];
                gift.giftKind = (GiftKind)element[key++];
                gift.content = (string)element[key++];
                gift.itemKind = (ItemKind)element[key++];
                gift.itemCnt = (long)element[key++];
                gift.endTime = Convert.ToDateTime((string)element[key++]);

                packet.giftArray[i] = gift;
            }
        }

        return packet;
    }
}

//=====================================================================================//
//                                                                                     //
//                          선물 받기 API를 위한 패킷 변환 클래스                      //
//                                                                                     //
//=====================================================================================//
public static class GetGiftRequestParameters
{
    //============================================================//
    public static Dictionary<byte, object> GetParameters(GetGiftRequest
        packet)
    {
        byte key = 0;
        Dictionary<byte, object> element = new Dictionary<byte, object>();

        // The request uses the same count-then-items layout as the delete request, with gift
        // numbers in place of mail numbers.
        element.Add(key++, packet.userId);
        element.Add(key++, packet.giftNoArray.Length);

        foreach (int giftNo in packet.giftNoArray)
            element.Add(key++, giftNo);

        return element;
    }
    //============================================================//
    public static GetGiftRequest GetRequest(Dictionary<byte, object> element)
    {
        byte key = 0;
        GetGiftRequest packet = new GetGiftRequest();

        if (element.ContainsKey(key))
            packet.userId = (int)element[key++];
        if (element.ContainsKey(key))
        {
            int count = (int)element[key++];
            // This check rejects a negative count or one larger than the entries after the header.
            // For example, 4 entries with a count of 2 leave 4 − 2 = 2, which passes, while a
            // count of 3 throws ArgumentOutOfRangeException naming "element".
            if (count < 0 || count > element.Count - key)
                throw new ArgumentOutOfRangeException("element");

            packet.giftNoArray = new int[count];
            for (int i = 0; i < count; i++)
                packet.giftNoArray[i] = (int)element[key++];
        }

        return packet;
    }
}
/// <summary>
/// Carries result, message and the list of gift numbers, with the count at key 2 and the numbers
/// from key 3 onward.
/// </summary>
public static class GetGiftResponseParameters
{
    //============================================================//
    public static Dictionary<byte, object> GetParameters(GetGiftResponse
        packet)
    {
        byte key = 0;
        Dictionary<byte, object> element = new Dictionary<byte, object>();

        element.Add(key++, packet.result);
        element.Add(key++, packet.message);
        element.Add(key++, packet.giftNoArray.Length);

        foreach (int giftNo in packet.giftNoArray)
            element.Add(key++, giftNo);

        return element;
    }
    //============================================================//
    public static GetGiftResponse GetResponse(Dictionary<byte, object> element)
    {
        byte key = 0;
        GetGiftResponse packet = new GetGiftResponse();

        if (element.ContainsKey(key))
            packet.result = (OperationResult)element[key++];
        if (element.ContainsKey(key))
            packet.message = (ErrorMessage)element[key++];
        if (element.ContainsKey(key))
        {
            // The count is taken without a size check, so the dictionary must hold that many int
            // entries from key 3 on.
            int count = (int)element[key++];

            packet.giftNoArray = new int[count];
            for (int i = 0; i < count; i++)
                packet.giftNoArray[i] = (int)element[key++];
        }

        return packet;
    }
}

//=====================================================================================//
//                                                                                     //
//                          출석 체크 정보 조회를 위한 패킷 변환 클래스                //
//                                                                                     //
//=====================================================================================//
public static class AttendInfoRequestParameters
{
    //============================================================//
    public static Dictionary<byte, object> GetParameters(AttendInfoRequest
        packet)
    {
        byte key = 0;
        Dictionary<byte, object> element = new Dictionary<byte, object>();

        // userId is the only entry, at key 0.
        element.Add(key++, packet.userId);

        return element;
    }
    //============================================================//
    public static AttendInfoRequest GetRequest(Dictionary<byte, object> element)
    {
        byte key = 0;
        AttendInfoRequest packet = new AttendInfoRequest();

        if (element.ContainsKey(key))
            packet.userId = (int)element[key++];

        return packet;
    }
}
/// <summary>
/// Encodes attendance status as four scalar fields followed by two independent AttendItem lists,
/// itemArray and lastArray. Each list is written as a count followed by three entries per item.
/// </summary>
public static class AttendInfoResponseParameters
{
    //============================================================//
    public static Dictionary<byte, object> GetParameters(AttendInfoResponse
        packet)
    {
        byte key = 0;
        Dictionary<byte, object> element = new Dictionary<byte, object>();

        element.Add(key++, packet.result);
        element.Add(key++, packet.message);
        element.Add(key++, packet.attendDay);
        // attendTime goes out as a DataFormat.DATETIME string and is parsed back with
        // Convert.ToDateTime.
        element.Add(key++, packet.attendTime.ToString(DataFormat.DATETIME));
        // itemArray's count sits at key 4 and its items follow in three-key groups, so the key of
        // lastArray's count depends on itemArray's length: with 7 items it is 4 + 1 + 21 = 26. The
        // total of 6 + 3 × (both lengths) entries must stay within 256, which allows at most 83
        // items across the two lists.
        element.Add(key++, packet.itemArray.Length);
        foreach (AttendItem item in packet.itemArray)
        {
            element.Add(key++, item.day);
            element.Add(key++, item.kind);
            element.Add(key++, item.count);
        }

        // lastArray follows the last itemArray entry with no separator, so the decoder can find it
        // only by counting itemArray's entries.
        element.Add(key++, packet.lastArray.Length);
        foreach (AttendItem item in packet.lastArray)
        {
            element.Add(key++, item.day);
            element.Add(key++, item.kind);
            element.Add(key++, item.count);
        }

        return element;
    }
    //============================================================//
    public static AttendInfoResponse GetResponse(Dictionary<byte, object> element)
    {
        byte key = 0;
        AttendInfoResponse packet = new AttendInfoResponse();

        if (element.ContainsKey(key))
            packet.result = (OperationResult)element[key++];
        if (element.ContainsKey(key))
            packet.message = (ErrorMessage)element[key++];
        if (element.ContainsKey(key))
            packet.attendDay = (int)element[key++];
        if (element.ContainsKey(key))
            packet.attendTime = Convert.ToDateTime((string)element[key++]);
        // Each list is decoded only if its count key exists. Because key runs through all of
        // itemArray first, lastArray's count is looked up at the key just past itemArray's last
        // entry.
        if (element.ContainsKey(key))
        {
            int count = (int)element[key++];

            packet.itemArray = new AttendItem[count];
            for (int i = 0; i < count; i++)
            {
                AttendItem item = new AttendItem();

                item.day = (int)element[key++];
                item.kind = (ItemKind)element[key++];
                item.count = (long)element[key++];

                packet.itemArray[i] = item;
            }
        }
        // If the dictionary ends after itemArray, this test fails and lastArray keeps the value
        // the new packet starts with.
        if (element.ContainsKey(key))
        {
            int count = (int)element[key++];

            packet.lastArray = new AttendItem[count];
            for (int i = 0; i < count; i++)
            {
                AttendItem item = new AttendItem();

                item.day = (int)element[key++];
                item.kind = (ItemKind)element[key++];
                item.count = (long)element[key++];

                packet.lastArray[i] = item;
            }
        }

        return packet;
    }
}

//=====================================================================================//
//                                                                                     //
//                          출석 체크를 위한 패킷 변환 클래스                          //
//                                                                                     //
//=====================================================================================//
public static class AttendCheckRequestParameters
{
    //============================================================//
    public static Dictionary<byte, object> GetParameters(AttendCheckRequest
        packet)
    {
        byte key = 0;
        Dictionary<byte, object> element = new Dictionary<byte, object>();

        // userId is the only entry, at key 0.
        element.Add(key++, packet.userId);

        return element;
    }
    //============================================================//
    public static AttendCheckRequest GetRequest(Dictionary<byte, object> element)
    {
        byte key = 0;
        AttendCheckRequest packet = new AttendCheckRequest();

        if (element.ContainsKey(key))
            packet.userId = (int)element[key++];

        return packet;
    }
}
/// <summary>
/// The response holds only result and message, at keys 0 and 1.
/// </summary>
public static class AttendCheckResponseParameters
{
    //============================================================//
    public static Dictionary<byte, object> GetParameters(AttendCheckResponse
        packet)
    {
        byte key = 0;
        Dictionary<byte, object> element = new Dictionary<byte, object>();

        element.Add(key++, packet.result);
        element.Add(key++, packet.message);

        return element;
    }
    //============================================================//
    public static AttendCheckResponse GetResponse(Dictionary<byte, object> element)
    {
        byte key = 0;
        AttendCheckResponse packet = new AttendCheckResponse();

        if (element.ContainsKey(key))
            packet.result = (OperationResult)element[key++];
        // As elsewhere, message is read only when result was present, because a missing key 0
        // keeps key at 0.
        if (element.ContainsKey(key))
            packet.message = (ErrorMessage)element[key++];

        return packet;
    }
}

//=====================================================================================//
//                                                                                     //
//                          광고 보상 조회를 위한 패킷 변환 클래스                     //
//                                                                                     //
//=====================================================================================//
public static class AdsRewardInfoRequestParameters
{
    //============================================================//
    public static Dictionary<byte, object> GetParameters(
        AdsRewardInfoRequest packet)
    {
        byte key = 0;
        Dictionary<byte, object> element = new Dictionary<byte, object>();

        // userId is the only entry, at key 0.
        element.Add(key++, packet.userId);

        return element;
    }
    //============================================================//
    public static AdsRewardInfoRequest GetRequest(Dictionary<byte, object> element)
    {
        byte key = 0;
        AdsRewardInfoRequest packet = new AdsRewardInfoRequest();

        if (element.ContainsKey(key))
            packet.userId = (int)element[key++];

        return packet;
    }
}
/// <summary>
/// The reward count and reward time follow result and message at keys 2 and 3. The time uses the
/// same DataFormat.DATETIME string round trip as the other DateTime fields.
/// </summary>
public static class AdsRewardInfoResponseParameters
{
    //============================================================//
    public static Dictionary<byte, object> GetParameters(
        AdsRewardInfoResponse packet)
    {
        byte key = 0;
        Dictionary<byte, object> element = new Dictionary<byte, object>();

        element.Add(key++, packet.result);
        element.Add(key++, packet.message);
        element.Add(key++, packet.rewardCnt);
        element.Add(key++, packet.rewardTime.ToString(DataFormat.DATETIME));

        return element;
    }
    //============================================================//
    public static AdsRewardInfoResponse GetResponse(Dictionary<byte, object> element)
    {
        byte key = 0;
        AdsRewardInfoResponse packet = new AdsRewardInfoResponse();

        if (element.ContainsKey(key))
            packet.result = (OperationResult)element[key++];
        if (element.ContainsKey(key))
            packet.message = (ErrorMessage)element[key++];
        if (element.ContainsKey(key))
            packet.rewardCnt = (int)element[key++];
        // rewardTime is read only when all of keys 0 through 2 were present. A string
        // Convert.ToDateTime cannot parse under the current culture throws FormatException here.
        if (element.ContainsKey(key))
            packet.rewardTime = Convert.ToDateTime((string)element[key++]);

        return packet;
    }
}

//=====================================================================================//
//                                                                                     //
//                          광고 보상 허용을 위한 패킷 변환 클래스                     //
//                                                                                     //
//=====================================================================================//
public static class AllowAdsRewardRequestParameters
{
    //============================================================//
    public static Dictionary<byte, object> GetParameters(
        AllowAdsRewardRequest packet)
    {
        byte key = 0;
        Dictionary<byte, object> element = new Dictionary<byte, object>();

        // userId is the only entry, at key 0, and GetRequest reads it back only if that key is
        // present.
        element.Add(key++, packet.userId);

        return element;
    }
    //============================================================//
    public static AllowAdsRewardRequest GetRequest(Dictionary<byte, object> element)
    {
        byte key = 0;
        AllowAdsRewardRequest packet = new AllowAdsRewardRequest();

        if (element.ContainsKey(key))
            packet.userId = (int)element[key++];

        return packet;
    }
}
