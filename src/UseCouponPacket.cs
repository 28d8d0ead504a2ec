/*
 * Converts coupon-use requests (userId at key 0, couponCode at key 1) and responses (result,
 * message) to and from byte-keyed dictionaries. The reader consumes keys in the order the writer
 * assigned them.
 */
using System.Collections.Generic;

public static class UseCouponRequestParameters
{
    public static Dictionary<byte, object> GetParameters(UseCouponRequest packet)
    {
        byte key = 0; 

        var hash = new Dictionary<byte, object>();
        hash.Add(key++, packet.userId);
        // couponCode goes in as a string and comes back through a string cast, so a null code
        // comes back as null.
        hash.Add(key++, packet.couponCode);
        return hash;
    }

    public static UseCouponRequest GetRequest(Dictionary<byte, object> element)
    {
        byte key = 0;

        var packet = new UseCouponRequest();

        // If key 0 is missing, key stays 0 and the couponCode check fails too, leaving both fields
        // at their defaults.
        if (element.ContainsKey(key))
            packet.userId = (int)element[key++];

        if (element.ContainsKey(key))
            packet.couponCode = (string)element[key++];

        return packet;
    }
}

public static class UseCouponResponseParameters
{
    public static Dictionary<byte, object> GetParameters(UseCouponResponse packet)
    {
        byte key = 0;

        var hash = new Dictionary<byte, object>();
        hash.Add(key++, packet.result);
        hash.Add(key++, packet.message);
        return hash;
    }

    public static UseCouponResponse GetResponse(Dictionary<byte, object> element)
    {
        byte key = 0;

        var packet = new UseCouponResponse();

        if (element.ContainsKey(key))
            packet.result = (OperationResult)element[key++];

        if (element.ContainsKey(key))
            packet.message = (ErrorMessage)element[key++];

        return packet;
    }
}
