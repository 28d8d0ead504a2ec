/*
 * Turns each shop-related request and response packet into a dictionary whose keys count up from 0
 * in field order, and turns such a dictionary back into the packet. Writers and readers are paired
 * per packet type. A reader only works if it consumes keys in the writer's order and unboxes each
 * value as the type it was stored as. Responses start with result and message at keys 0 and 1.
 * After those, the store info response adds a length-prefixed item list, while the other packets
 * carry only a few scalar fields.
 */
using System.Collections.Generic;

public static class StoreInfoRequestParameters
{
    public static Dictionary<byte, object> GetParameters(StoreInfoRequest packet)
    {
        byte index = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add(index++, packet.userId);
        return parameters;
    }

    public static StoreInfoRequest GetRequest(Dictionary<byte, object> element)
    {
        byte index = 0;
        StoreInfoRequest request = new StoreInfoRequest();
        // userId is unboxed with an int cast, so the value at key 0 must be a boxed int; a boxed
        // long or short throws InvalidCastException.
        if (element.ContainsKey(index)) request.userId = (int)element[index++];
        return request;
    }
}

public static class StoreInfoResponseParameters
{
    /// <summary>
    /// Each item takes seven keys after the three header keys, so n items use 3 + 7n keys. With 36
    /// items the last key is 254; a 37th item would push the byte index past 255, where it wraps to
    /// 0 and Add throws on the duplicate key.
    /// </summary>
    public static Dictionary<byte, object> GetParameters(StoreInfoResponse packet)
    {
        byte index = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add(index++, packet.result);
        parameters.Add(index++, packet.message);
        // itemArray must be non-null because its Length is read. An empty array still writes the
        // count 0, which the reader turns into a zero-length array.
        parameters.Add(index++, packet.itemArray.Length);
        foreach (var item in packet.itemArray)
        {
            parameters.Add(index++, item.itemNo);
            parameters.Add(index++, item.kind);
            parameters.Add(index++, item.count1);
            parameters.Add(index++, item.count2);
            parameters.Add(index++, item.price);
            // productId is the only string in an item. The reader's string cast passes a stored
            // null through, while the long fields need non-null boxed longs.
            parameters.Add(index++, item.productId);
            parameters.Add(index++, item.bonusCount);
        }
        return parameters;
    }

    public static StoreInfoResponse GetResponse(Dictionary<byte, object> element)
    {
        byte index = 0;
        StoreInfoResponse response = new StoreInfoResponse();
        if (element.ContainsKey(index)) response.result = (OperationResult)element[index++];
        if (element.ContainsKey(index)) response.message = (ErrorMessage)element[index++];
        if (element.ContainsKey(index))
        {
            // Once the count is read, the seven keys per item are read without ContainsKey, so a
            // map holding fewer items than the count promises throws KeyNotFoundException.
            int itemCount = (int)element[index++];
            response.itemArray = new StoreItem[itemCount];
            for (int i = 0; i < itemCount; i++)
            {
                // Object initializer assignments run top to bottom, so each index++ takes the next
                // key in the writer's order: itemNo, kind, count1, count2, price, productId,
                // bonusCount. Reordering either side shifts every later field.
                StoreItem storeItem = new StoreItem
                {
                    itemNo = (int)element[index++],
                    kind = (ItemKind)element[index++],
                    count1 = (long)element[index++],
                    count2 = (long)element[index++],
                    price = (long)element[index++],
                    productId = (string)element[index++],
                    bonusCount = (long)element[index++],
                };

                response.itemArray[i] = storeItem;
            }
        }
        return response;
    }
}

public static class BuyItemRequestParameters
{
    public static Dictionary<byte, object> GetParameters(BuyItemRequest packet)
    {
        byte index = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add(index++, packet.userId);
        parameters.Add(index++, packet.itemNo);
        return parameters;
    }

    /// <summary>
    /// If key 0 is missing, index stays 0, so itemNo is not read from key 1 either and both fields
    /// keep their defaults.
    /// </summary>
    public static BuyItemRequest GetRequest(Dictionary<byte, object> element)
    {
        byte index = 0;
        BuyItemRequest request = new BuyItemRequest();
        if (element.ContainsKey(index)) request.userId = (int)element[index++];
        if (element.ContainsKey(index)) request.itemNo = (int)element[index++];
        return request;
    }
}

public static class BuyItemResponseParameters
{
    public static Dictionary<byte, object> GetParameters(BuyItemResponse packet)
    {
        byte index = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add(index++, packet.result);
        parameters.Add(index++, packet.message);
        parameters.Add(index++, packet.itemNo);
        return parameters;
    }

    public static BuyItemResponse GetResponse(Dictionary<byte, object> element)
    {
        byte index = 0;
        BuyItemResponse response = new BuyItemResponse();
        if (element.ContainsKey(index)) response.result = (OperationResult)element[index++];
        if (element.ContainsKey(index)) response.message = (ErrorMessage)element[index++];
        // itemNo sits at key 2 after result and message. It is left at its default if either
        // earlier key is missing, even when key 2 exists.
        if (element.ContainsKey(index)) response.itemNo = (int)element[index++];
        return response;
    }
}

public static class BuyIAPRequestParameters
{
    public static Dictionary<byte, object> GetParameters(BuyIAPRequest packet)
    {
        byte index = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add(index++, packet.userId);
        parameters.Add(index++, packet.itemNo);
        // purchaseToken is stored as a string at key 2 and read back with a string cast. A null
        // token is stored as a null value and reads back as null.
        parameters.Add(index++, packet.purchaseToken);
        return parameters;
    }

    public static BuyIAPRequest GetRequest(Dictionary<byte, object> element)
    {
        byte index = 0;
        BuyIAPRequest request = new BuyIAPRequest();
        if (element.ContainsKey(index)) request.userId = (int)element[index++];
        if (element.ContainsKey(index)) request.itemNo = (int)element[index++];
        if (element.ContainsKey(index)) request.purchaseToken = (string)element[index++];
        return request;
    }
}

public static class BuyIAPResponseParameters
{
    public static Dictionary<byte, object> GetParameters(BuyIAPResponse packet)
    {
        byte index = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add(index++, packet.result);
        parameters.Add(index++, packet.message);
        // This is the same three-key layout and types as the BuyItem response, so each reader
        // accepts the other writer's map; only the returned type differs.
        parameters.Add(index++, packet.itemNo);
        return parameters;
    }

    public static BuyIAPResponse GetResponse(Dictionary<byte, object> element)
    {
        byte index = 0;
        BuyIAPResponse response = new BuyIAPResponse();
        if (element.ContainsKey(index)) response.result = (OperationResult)element[index++];
        if (element.ContainsKey(index)) response.message = (ErrorMessage)element[index++];
        if (element.ContainsKey(index)) response.itemNo = (int)element[index++];
        return response;
    }
}

public static class AllowIAPRequestParameters
{
    public static Dictionary<byte, object> GetParameters(AllowIAPRequest packet)
    {
        byte index = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add(index++, packet.userId);
        parameters.Add(index++, packet.itemNo);
        return parameters;
    }

    public static AllowIAPRequest GetRequest(Dictionary<byte, object> element)
    {
        byte index = 0;
        AllowIAPRequest request = new AllowIAPRequest();
        // This is the same two-key layout, userId then itemNo, as the BuyItem request.
        if (element.ContainsKey(index)) request.userId = (int)element[index++];
        if (element.ContainsKey(index)) request.itemNo = (int)element[index++];
        return request;
    }
}

public static class AllowIAPResponseParameters
{
    public static Dictionary<byte, object> GetParameters(AllowIAPResponse packet)
    {
        byte index = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add(index++, packet.result);
        parameters.Add(index++, packet.message);
        parameters.Add(index++, packet.itemNo);
        return parameters;
    }

    public static AllowIAPResponse GetResponse(Dictionary<byte, object> element)
    {
        byte index = 0;
        AllowIAPResponse response = new AllowIAPResponse();
        if (element.ContainsKey(index)) response.result = (OperationResult)element[index++];
        if (element.ContainsKey(index)) response.message = (ErrorMessage)element[index++];
        if (element.ContainsKey(index)) response.itemNo = (int)element[index++];
        return response;
    }
}

public static class PersonalAuthRequestParameters
{
    public static Dictionary<byte, object> GetParameters(PersonalAuthRequest packet)
    {
        byte index = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add(index++, packet.userId);
        return parameters;
    }

    public static PersonalAuthRequest GetRequest(Dictionary<byte, object> element)
    {
        byte index = 0;
        PersonalAuthRequest request = new PersonalAuthRequest();
        if (element.ContainsKey(index)) request.userId = (int)element[index++];
        return request;
    }
}

public static class PersonalAuthResponseParameters
{
    public static Dictionary<byte, object> GetParameters(PersonalAuthResponse packet)
    {
        byte index = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add(index++, packet.result);
        parameters.Add(index++, packet.message);
        return parameters;
    }

    public static PersonalAuthResponse GetResponse(Dictionary<byte, object> element)
    {
        byte index = 0;
        PersonalAuthResponse response = new PersonalAuthResponse();
        // A map holding only key 0 yields a response whose message keeps its default value.
        if (element.ContainsKey(index)) response.result = (OperationResult)element[index++];
        if (element.ContainsKey(index)) response.message = (ErrorMessage)element[index++];
        return response;
    }
}

public static class MailboxRequestParameters
{
    public static Dictionary<byte, object> GetParameters(MailboxRequest packet)
    {
        byte index = 0;
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add(index++, packet.userId);
        return parameters;
    }

    public static MailboxRequest GetRequest(Dictionary<byte, object> element)
    {
        byte index = 0;
        MailboxRequest request = new MailboxRequest();
        // Only userId is carried; an empty map yields a request whose userId is left at its
        // default.
        if (element.ContainsKey(index)) request.userId = (int)element[index++];
        return request;
    }
}
