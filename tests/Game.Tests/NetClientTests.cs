extern alias gameserver;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using gameserver::GameServer;
using NetClient;
using ProtoBuf;
using RPC_Protocol;
using Xunit;

// Job 32: the network library against the stand-in server.
public class NetClientTests
{
    static tagNetMsg WaitMsg(NetClient.NetClient client)
    {
        var sw = Stopwatch.StartNew();
        while (sw.ElapsedMilliseconds < 5000)
        {
            var msg = client.RecvMsg() as tagNetMsg;
            if (msg != null) return msg;
            Thread.Sleep(10);
        }
        return null;
    }

    [Fact]
    public void RankFrameSentBackDeserializesIntoTheMessageThatWasSent()
    {
        var server = new GameServerStandIn();
        server.Start();
        try
        {
            server.CreateRole("a", "Alice"); server.RunEnd("a", 500);
            server.CreateRole("b", "Bob"); server.RunEnd("b", 900);
            var client = new NetClient.NetClient("127.0.0.1", server.TcpPort);
            client.Connect();
            Assert.True(client.IsConnection());

            var ms = new MemoryStream();
            Serializer.Serialize(ms, new C2SRankReq { iPageIndex = 0 });
            Assert.True(client.Send((int)EM_CSCOMMAND.C2S_RANKREQ, (int)ms.Length, ms.GetBuffer()));
            var msg = WaitMsg(client);
            Assert.Equal((int)EM_CSCOMMAND.S2C_RANKACK, msg._iCmd);
            var ack = Serializer.Deserialize<S2CRankAck>(new MemoryStream(msg._Buffer));
            Assert.Equal(new[] { "Bob", "Alice" }, ack.rankList.Select(r => r.strName));
            Assert.Equal(new[] { 0, 1 }, ack.rankList.Select(r => r.iRankNum));

            Assert.True(client.ReConnect());
            Assert.True(client.IsConnection());
            client.DisConnect();
            Assert.False(client.IsConnection());
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void SendAndReconnectFailWithoutAConnection()
    {
        var client = new NetClient.NetClient("127.0.0.1", 1);
        client.Connect();
        Assert.False(client.IsConnection());
        Assert.False(client.Send(1, 0, new byte[0]));
        Assert.False(client.ReConnect());
        Assert.Null(client.RecvMsg());
    }
}
