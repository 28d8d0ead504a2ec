/*
 * Checks that Client routes each operation response to the opNotifier handler stored under its
 * operation code, and each event to the eventNotifier handler under its event code. The event
 * handler here receives the event's string value, "1234".
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Xunit;

namespace Game.Tests
{
    public class ClientDispatchTests
    {
        [Fact]
        public void EachReplyAndEventReachesTheHandlerRegisteredForItsCode()
        {
            Client client = new Client();
            Dictionary<byte, object> userInfo = null;
            Dictionary<byte, object> store = null;
            string jackpot = null;
            client.opNotifier[OperationCode.UserInfo] = p => userInfo = p;
            client.opNotifier[OperationCode.StoreInfo] = p => store = p;
            client.eventNotifier[EventCode.SavedJackpot] = s => jackpot = s;

            // Both responses carry this same dictionary, so Assert.Same below proves the UserInfo
            // handler got this very object.
            Dictionary<byte, object> parameters = new Dictionary<byte, object>() { { 0, (byte)0 } };
            client.OnOperationResponse(new OperationResponse() { OperationCode = (byte)OperationCode.UserInfo, Parameters = parameters });
            // A code with no handler is dropped.
            client.OnOperationResponse(new OperationResponse() { OperationCode = (byte)OperationCode.Ranking, Parameters = parameters });
            client.OnEvent(new EventData() { Code = (byte)EventCode.SavedJackpot, Parameters = new Dictionary<byte, object>() { { 0, "1234" } } });

            Assert.Same(parameters, userInfo);
            // The StoreInfo handler must not fire, since only UserInfo and Ranking replies
            // arrived.
            Assert.Null(store);
            Assert.Equal("1234", jackpot);
        }
    }
}
