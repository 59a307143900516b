// Stand-in for the game's server (not rebuilt): the TCP game protocol and the HTTP pay-count endpoint, on 127.0.0.1, state in memory.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using ProtoBuf;
using RPC_Protocol;

namespace UnityEngine { } // cmd_define.cs imports it; nothing of it is used here

namespace GameServer
{
    /// <summary>One pay-count report taken by the HTTP endpoint.</summary>
    public record PayReport(string Device, string Type, string Money);

    /// <summary>A stored mail; State 0 = unread, 1 = read.</summary>
    public class Mail
    {
        public int Id, State, Type, Param1, Param2;
        public string Title, Text;
        internal Mail Copy() => (Mail)MemberwiseClone();
    }

    /// <summary>
    /// Result codes: login 0 ok (has a role), -1 no role yet, -3 the account is online on another open connection.
    /// Create role 0 ok, -1 another account holds the name, -2 no login on this connection, -3 the account has a role.
    /// Send mail 0 ok, -1 no role has that name, -2 no login. Read mail 0 ok, -1 already read, -2 no such mail.
    /// </summary>
    public class GameServerStandIn
    {
        public const int PageSize = 10;

        class Account { public string Id, Name; public long UUId; public int Best, Level = 1; public List<Mail> Mails = new List<Mail>(); }
        class Session { public TcpClient Client; public NetworkStream Stream; public Account Acc; }

        readonly object m_lock = new object();
        readonly Dictionary<string, Account> m_accounts = new Dictionary<string, Account>();
        readonly List<Session> m_sessions = new List<Session>();
        readonly List<PayReport> m_pays = new List<PayReport>();
        readonly TcpListener m_tcp, m_http;
        int m_iNextMailId = 1;

        /// <summary>Where each request line goes (default: the console).</summary>
        public Action<string> Log = line => Console.WriteLine("[server] " + line);

        public GameServerStandIn(int tcpPort = 0, int httpPort = 0)
        {
            m_tcp = new TcpListener(IPAddress.Loopback, tcpPort);
            m_http = new TcpListener(IPAddress.Loopback, httpPort);
        }

        public int TcpPort => ((IPEndPoint)m_tcp.LocalEndpoint).Port;
        public int HttpPort => ((IPEndPoint)m_http.LocalEndpoint).Port;
        public List<PayReport> PayCounts { get { lock (m_lock) return new List<PayReport>(m_pays); } }

        public void Start()
        {
            m_tcp.Start();
            m_http.Start();
            Run(() => Accept(m_tcp, Serve));
            Run(() => Accept(m_http, ServeHttp));
        }

        public void Stop()
        {
            m_tcp.Stop();
            m_http.Stop();
            lock (m_lock) foreach (var s in m_sessions) s.Client.Close();
        }

        // ---- state (also callable by tests to seed or inspect) ----

        public int CreateRole(string account, string name)
        {
            lock (m_lock)
            {
                var a = GetAccount(account);
                if (a.Name != null) return -3;
                if (m_accounts.Values.Any(o => o.Name == name)) return -1;
                a.Name = name;
                return 0;
            }
        }

        public void RunEnd(string account, int score)
        {
            lock (m_lock) { var a = GetAccount(account); a.Best = Math.Max(a.Best, score); }
        }

        public int SendMail(string targetName, string title, string text, int type = 0, int param1 = 0, int param2 = 0)
        {
            lock (m_lock)
            {
                var a = m_accounts.Values.FirstOrDefault(o => o.Name != null && o.Name == targetName);
                if (a == null) return -1;
                a.Mails.Add(new Mail { Id = m_iNextMailId++, Title = title ?? "", Text = text ?? "", Type = type, Param1 = param1, Param2 = param2 });
                return 0;
            }
        }

        public int ReadMail(string account, int mailId)
        {
            lock (m_lock)
            {
                var m = account == null ? null : GetAccount(account).Mails.FirstOrDefault(o => o.Id == mailId);
                if (m == null) return -2;
                if (m.State != 0) return -1;
                m.State = 1;
                return 0;
            }
        }

        public string RoleName(string account) { lock (m_lock) return m_accounts.TryGetValue(account, out var a) ? a.Name : null; }
        public int BestScore(string account) { lock (m_lock) return m_accounts.TryGetValue(account, out var a) ? a.Best : 0; }
        public List<Mail> MailsOf(string account)
        {
            lock (m_lock) return m_accounts.TryGetValue(account, out var a) ? a.Mails.Select(m => m.Copy()).ToList() : new List<Mail>();
        }

        Account GetAccount(string id)
        {
            if (!m_accounts.TryGetValue(id, out var a))
                m_accounts[id] = a = new Account { Id = id, UUId = m_accounts.Count + 1 };
            return a;
        }

        tagPlayerInfo Info(Account a) => new tagPlayerInfo
        {
            iUUId = a.UUId, strCharName = a.Name, iLevel = a.Level, iScore = a.Best, strAchieve = "", strCard = ""
        };

        S2CMailNtf MailNtf(Account a)
        {
            var ntf = new S2CMailNtf();
            foreach (var m in a.Mails)
                ntf.mailList.Add(new tagMailInfo { iMailId = m.Id, iState = m.State, strTitle = m.Title, strText = m.Text, iType = m.Type, iParam1 = m.Param1, iParam2 = m.Param2 });
            return ntf;
        }

        // ---- game protocol: int32 command, int32 total length incl. the 8-byte header, protobuf body (little-endian) ----

        void Serve(TcpClient c)
        {
            var s = new Session { Client = c, Stream = c.GetStream() };
            lock (m_lock) m_sessions.Add(s);
            Log("connect " + c.Client.RemoteEndPoint);
            try
            {
                var head = new byte[8];
                while (ReadFull(s.Stream, head))
                {
                    int cmd = BinaryPrimitives.ReadInt32LittleEndian(head), len = BinaryPrimitives.ReadInt32LittleEndian(head.AsSpan(4)) - 8;
                    if (len < 0 || len > 1 << 20) { Log("bad frame length " + (len + 8) + ", closing"); break; }
                    var body = new byte[len];
                    if (!ReadFull(s.Stream, body)) break;
                    try { Handle(s, cmd, new MemoryStream(body)); }
                    catch (Exception e) when (e is not IOException) { Log("cmd " + cmd + ": bad request (" + e.Message + ")"); }
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is SocketException) { }
            finally
            {
                lock (m_lock) m_sessions.Remove(s);
                c.Close();
                Log("disconnect" + (s.Acc != null ? " " + s.Acc.Id : ""));
            }
        }

        void Handle(Session s, int cmd, MemoryStream body)
        {
            switch ((EM_CSCOMMAND)cmd)
            {
                case EM_CSCOMMAND.C2S_LOGINREQ:
                {
                    var req = Serializer.Deserialize<C2SLoginReq>(body);
                    var ack = new S2CLoginAck();
                    S2CMailNtf mails = null;
                    lock (m_lock)
                    {
                        var a = s.Acc = GetAccount(req.strAccount);
                        ack.iResult = a.Name == null ? -1 : m_sessions.Any(o => o != s && o.Acc == a && IsOpen(o)) ? -3 : 0;
                        if (a.Name != null) ack.playerInfo = Info(a);
                        if (ack.iResult == 0) mails = MailNtf(a);
                    }
                    Log("login " + req.strAccount + " (" + req.strPhoneType + ") -> " + ack.iResult);
                    Send(s, EM_CSCOMMAND.S2C_LOGINACK, ack);
                    if (mails != null) Send(s, EM_CSCOMMAND.S2C_MAILNTF, mails);
                    break;
                }
                case EM_CSCOMMAND.C2S_CREATEROLEREQ:
                {
                    var req = Serializer.Deserialize<C2SCreateRoleReq>(body);
                    var ack = new S2CCreateRoleAck();
                    lock (m_lock)
                    {
                        ack.iResult = s.Acc == null ? -2 : CreateRole(s.Acc.Id, req.strCharName);
                        if (ack.iResult == 0) ack.playerInfo = Info(s.Acc);
                    }
                    Log("create role " + req.strCharName + " for " + s.Acc?.Id + " -> " + ack.iResult);
                    Send(s, EM_CSCOMMAND.S2C_CREATEROLEACK, ack);
                    break;
                }
                case EM_CSCOMMAND.C2S_RUNENDREQ:
                {
                    var req = Serializer.Deserialize<C2SRunEndReq>(body);
                    lock (m_lock) if (s.Acc != null) { RunEnd(s.Acc.Id, req.iScore); if (req.iLevel > 0) s.Acc.Level = req.iLevel; }
                    Log("run end " + s.Acc?.Id + " score " + req.iScore + (s.Acc == null ? " (no login, ignored)" : ", best " + BestScore(s.Acc.Id)));
                    break;
                }
                case EM_CSCOMMAND.C2S_RANKREQ:
                {
                    var req = Serializer.Deserialize<C2SRankReq>(body);
                    var ack = new S2CRankAck();
                    lock (m_lock) // iRankNum counts from 0, as RankItem reads it (0-2 get the medals)
                    {
                        int first = Math.Max(0, req.iPageIndex) * PageSize, i = first;
                        foreach (var a in m_accounts.Values.Where(o => o.Name != null).OrderByDescending(o => o.Best).ThenBy(o => o.UUId).Skip(first).Take(PageSize))
                            ack.rankList.Add(new tagRankInfo { iUUID = a.UUId, iLevel = a.Level, iRankNum = i++, iScore = a.Best, strName = a.Name });
                    }
                    Log("rank page " + req.iPageIndex + " -> " + string.Join(", ", ack.rankList.Select(r => (r.iRankNum + 1) + "." + r.strName + " " + r.iScore)));
                    Send(s, EM_CSCOMMAND.S2C_RANKACK, ack);
                    break;
                }
                case EM_CSCOMMAND.C2S_SENDMAILREQ:
                {
                    var req = Serializer.Deserialize<C2SSendMailReq>(body);
                    var ack = new S2CSendMailAck { iResult = s.Acc == null ? -2 : SendMail(req.strTagetName, req.strTile, req.strText, req.iType, req.iParam1, req.iParam2) };
                    Log("send mail to " + req.strTagetName + " \"" + req.strTile + "\" -> " + ack.iResult);
                    Send(s, EM_CSCOMMAND.S2C_SENDMAILACK, ack);
                    break;
                }
                case EM_CSCOMMAND.C2S_READMAILREQ:
                {
                    var req = Serializer.Deserialize<C2SReadMailReq>(body);
                    var ack = new S2CReadMailAck { iResult = ReadMail(s.Acc?.Id, req.iMailId) };
                    Log("read mail " + req.iMailId + " by " + s.Acc?.Id + " -> " + ack.iResult);
                    Send(s, EM_CSCOMMAND.S2C_READMAILACK, ack);
                    break;
                }
                case EM_CSCOMMAND.C2S_MAILREQ:
                {
                    Serializer.Deserialize<C2SMailReq>(body); // iPageIndex: all of the account's mails are sent
                    S2CMailNtf ntf;
                    lock (m_lock) ntf = s.Acc == null ? new S2CMailNtf() : MailNtf(s.Acc);
                    Log("mail list " + s.Acc?.Id + " -> " + ntf.mailList.Count + " mail(s)");
                    Send(s, EM_CSCOMMAND.S2C_MAILNTF, ntf);
                    break;
                }
                default:
                    Log("cmd " + cmd + " (" + (EM_CSCOMMAND)cmd + ", " + body.Length + " bytes): no answer, ignored");
                    break;
            }
        }

        static bool IsOpen(Session s)
        {
            try { return !(s.Client.Client.Poll(0, SelectMode.SelectRead) && s.Client.Available == 0); }
            catch (ObjectDisposedException) { return false; }
        }

        static void Send<T>(Session s, EM_CSCOMMAND cmd, T msg)
        {
            var ms = new MemoryStream();
            ms.Write(new byte[8], 0, 8);
            Serializer.Serialize(ms, msg);
            var buf = ms.ToArray();
            BinaryPrimitives.WriteInt32LittleEndian(buf, (int)cmd);
            BinaryPrimitives.WriteInt32LittleEndian(buf.AsSpan(4), buf.Length);
            lock (s) s.Stream.Write(buf, 0, buf.Length);
        }

        static bool ReadFull(Stream st, byte[] buf)
        {
            for (int got = 0, r; got < buf.Length; got += r)
                if ((r = st.Read(buf, got, buf.Length - got)) <= 0) return false;
            return true;
        }

        // ---- pay count: GET /index.php?r=pay/pay&device=...&type=...&money=... (minimal HTTP/1.1) ----

        void ServeHttp(TcpClient c)
        {
            using (c)
            {
                var st = c.GetStream();
                var head = new StringBuilder();
                var buf = new byte[1024];
                for (int r; !head.ToString().Contains("\r\n\r\n"); head.Append(Encoding.ASCII.GetString(buf, 0, r)))
                    if ((r = st.Read(buf, 0, buf.Length)) <= 0) return;
                var line = head.ToString().Split("\r\n")[0].Split(' ');
                string status = "404 Not Found", text = "not found";
                var target = line.Length > 1 ? line[1] : "";
                int q = target.IndexOf('?');
                var query = HttpUtility.ParseQueryString(q < 0 ? "" : target.Substring(q + 1));
                if (line[0] == "GET" && (q < 0 ? target : target.Substring(0, q)) == "/index.php" && query["r"] == "pay/pay")
                {
                    var pay = new PayReport(query["device"], query["type"], query["money"]);
                    lock (m_lock) m_pays.Add(pay);
                    status = "200 OK";
                    text = "recorded " + pay.Type + " " + pay.Money;
                }
                Log("http " + string.Join(" ", line.Take(2)) + " -> " + status);
                var body = Encoding.UTF8.GetBytes(text);
                var resp = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                st.Write(resp, 0, resp.Length);
                st.Write(body, 0, body.Length);
            }
        }

        static void Accept(TcpListener l, Action<TcpClient> serve)
        {
            try { while (true) { var c = l.AcceptTcpClient(); Run(() => serve(c)); } }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException) { }
        }

        static void Run(ThreadStart f) => new Thread(() => { try { f(); } catch (Exception e) when (e is IOException || e is SocketException) { } }) { IsBackground = true }.Start();
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            var server = new GameServerStandIn(args.Length > 0 ? int.Parse(args[0]) : 20005, args.Length > 1 ? int.Parse(args[1]) : 20081);
            server.Start();
            Console.WriteLine("game server stand-in on 127.0.0.1:" + server.TcpPort + ", pay count on http://127.0.0.1:" + server.HttpPort + "/index.php?r=pay/pay (stops on Ctrl-C or SIGTERM)");
            var done = new ManualResetEventSlim();
            Console.CancelKeyPress += (o, e) => { e.Cancel = true; done.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (o, e) => done.Set();
            done.Wait();
            server.Stop();
        }
    }
}
