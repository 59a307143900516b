/*
 * Exercises the NetClient library over loopback TCP. One test makes a full protobuf request and
 * acknowledgement round trip against a GameServerStandIn. The other tests use a bare TcpListener
 * that writes hand-built frames, to check how the client splits the stream into messages. WaitMsg
 * polls RecvMsg every 10 ms for up to 5 s and returns null on timeout, so a missing reply fails at
 * the next dereference. ConnectTo serves from a background thread and returns a client that is
 * already connected, and Frame builds the byte layout the client is expected to parse.
 */
extern alias gameserver;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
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
            // The as cast treats any result that is not a tagNetMsg, null included, as no message
            // yet, so the loop keeps polling.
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
            // With scores of 500 and 900 the ranking below must put Bob first with rank number 0
            // and Alice second with 1, so rank numbers count from zero.
            server.CreateRole("a", "Alice"); server.RunEnd("a", 500);
            server.CreateRole("b", "Bob"); server.RunEnd("b", 900);
            var client = new NetClient.NetClient("127.0.0.1", server.TcpPort);
            client.Connect();
            Assert.True(client.IsConnection());

            var ms = new MemoryStream();
            Serializer.Serialize(ms, new C2SRankReq { iPageIndex = 0 });
            // GetBuffer returns the stream's whole internal array, which can be longer than the
            // serialized bytes, so ms.Length is what bounds the body sent.
            Assert.True(client.Send((int)EM_CSCOMMAND.C2S_RANKREQ, (int)ms.Length, ms.GetBuffer()));
            var msg = WaitMsg(client);
            Assert.Equal((int)EM_CSCOMMAND.S2C_RANKACK, msg._iCmd);
            // _Buffer holds only the body, with the header already stripped, which the raw-frame
            // test below asserts byte for byte.
            var ack = Serializer.Deserialize<S2CRankAck>(new MemoryStream(msg._Buffer));
            Assert.Equal(new[] { "Bob", "Alice" }, ack.rankList.Select(r => r.strName));
            Assert.Equal(new[] { 0, 1 }, ack.rankList.Select(r => r.iRankNum));

            // ReConnect on a live connection must succeed and leave the client connected, while
            // DisConnect must clear IsConnection.
            Assert.True(client.ReConnect());
            Assert.True(client.IsConnection());
            client.DisConnect();
            Assert.False(client.IsConnection());
        }
        finally { server.Stop(); }
    }

    // A raw server on loopback: writes what `serve` gives it to the one client that connects.
    static NetClient.NetClient ConnectTo(Action<NetworkStream> serve)
    {
        // Port 0 lets the OS choose a free port, and LocalEndpoint read after Start gives the real
        // port the client connects to.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        new Thread(() =>
        {
            using (var peer = listener.AcceptTcpClient())
            {
                peer.NoDelay = true;
                // The 5 s sleep keeps the socket open after serving so the client can read
                // everything first; an IOException from a client that disconnects early is
                // swallowed.
                try { serve(peer.GetStream()); Thread.Sleep(5000); } catch (IOException) { }
            }
            listener.Stop();
        }) { IsBackground = true }.Start();
        var client = new NetClient.NetClient("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
        client.Connect();
        return client;
    }

    static byte[] Frame(int cmd, params byte[] body)
    {
        // The layout is a 4-byte command, then a 4-byte length that counts the 8 header bytes,
        // then the body, both ints in machine byte order. For example, Frame(7, 1, 2, 3) gives 07
        // 00 00 00, 0B 00 00 00, 01 02 03, which is 11 bytes.
        return BitConverter.GetBytes(cmd).Concat(BitConverter.GetBytes(body.Length + 8)).Concat(body).ToArray();
    }

    [Fact]
    public void AHeaderThatArrivesInTwoPartsIsStillReceivedAndSoIsTheNextFrame()
    {
        byte[] first = Frame(7, 1, 2, 3);
        var client = ConnectTo(s =>
        {
            // Only 4 of the 8 header bytes go out before the 200 ms pause, so the client sees a
            // partial header; the rest follows in one write together with a whole 9-byte frame.
            s.Write(first, 0, 4);
            Thread.Sleep(200);
            s.Write(first, 4, first.Length - 4);
            s.Write(Frame(9, 4), 0, 9);
        });
        var msg = WaitMsg(client);
        Assert.Equal(7, msg._iCmd);
        Assert.Equal(new byte[] { 1, 2, 3 }, msg._Buffer);
        Assert.Equal(9, WaitMsg(client)._iCmd);
        client.DisConnect();
    }

    // The frames come in bursts (each one waits until the last is taken), so no more than one burst is ever pending.
    [Fact]
    public void FramesTakenWhileMoreArriveAreAllReceivedInOrder()
    {
        // 150 bursts of 2000 empty 8-byte frames make 300,000 frames in all, 16,000 bytes per
        // burst; each command equals the frame's global index, so order can be checked against the
        // count taken.
        const int bursts = 150, perBurst = 2000;
        var cmds = new System.Collections.Generic.List<int>();
        // Taken locks because the server thread reads the count while the test thread adds to it.
        int Taken() { lock (cmds) return cmds.Count; }
        var client = ConnectTo(s =>
        {
            for (int b = 0; b < bursts; b++)
            {
                byte[] burst = Enumerable.Range(b * perBurst, perBurst).SelectMany(i => Frame(i)).ToArray();
                s.Write(burst, 0, burst.Length);
                var wait = Stopwatch.StartNew();
                while (Taken() < (b + 1) * perBurst && wait.ElapsedMilliseconds < 2000) Thread.Sleep(1);
            }
        });
        var sw = Stopwatch.StartNew();
        // sw restarts after every message, so the 2 s limit is an idle timeout rather than a
        // total.
        while (Taken() < bursts * perBurst && sw.ElapsedMilliseconds < 2000)
        {
            var msg = client.RecvMsg() as tagNetMsg;
            if (msg == null) continue;
            lock (cmds) cmds.Add(msg._iCmd);
            // The loop stops at the first command that does not equal its position, and the final
            // assertion then shows the mismatch.
            if (msg._iCmd != cmds.Count - 1) break;
            sw.Restart();
        }
        client.DisConnect();
        Assert.Equal(Enumerable.Range(0, bursts * perBurst), cmds);
    }

    [Fact]
    public void SendAndReconnectFailWithoutAConnection()
    {
        // Nothing is expected to listen on loopback port 1, so Connect must return without
        // throwing and leave the client unconnected.
        var client = new NetClient.NetClient("127.0.0.1", 1);
        client.Connect();
        Assert.False(client.IsConnection());
        Assert.False(client.Send(1, 0, new byte[0]));
        Assert.False(client.ReConnect());
        Assert.Null(client.RecvMsg());
    }
}
