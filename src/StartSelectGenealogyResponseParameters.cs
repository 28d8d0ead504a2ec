/*
 * Stores a StartSelectGenealogyResponse's time limit as a boxed float at key 0 and reads it back,
 * leaving timelimit at its default when the key is absent.
 */
using System.Collections.Generic;


public static class StartSelectGenealogyResponseParameters
{
    public static Dictionary<byte, object> GetParameters(StartSelectGenealogyResponse packet)
    {
        byte iKeyCode = 0;
        Dictionary<byte, object> dict = new Dictionary<byte, object>();
        dict.Add(iKeyCode++, packet.timelimit);

        return dict;
    }

    public static StartSelectGenealogyResponse GetResponse(Dictionary<byte, object> element)
    {
        byte iKeyCode = 0;
        StartSelectGenealogyResponse packet = new StartSelectGenealogyResponse();
        // Unboxing needs a stored float, and any other type throws InvalidCastException.
        if (element.ContainsKey(iKeyCode)) packet.timelimit = (float)element[iKeyCode++];

        return packet;
    }
}
