/*
 * Drives the menu's network features from end to end. Each test instance starts its own
 * GameServerStandIn and points the static NetConnect.s_iServerPort and HTTP.url at its TCP and
 * HTTP ports. The test then clicks through the UI or sends requests, and polls with Until. Replies
 * arrive on the network thread and only take effect when an engine frame handles them, so Until
 * keeps running frames, sleeping 10 ms before each one. Dispose stops the listener thread and
 * breaks the connection before it stops the server, then runs the base teardown.
 */
extern alias gameserver;
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using gameserver::GameServer;
using UnityEngine;
using Xunit;

// Jobs 15, 16, 33 and the pay count of job 20: the menu's network jobs against the stand-in server.
public class NetworkTests : GameTest
{
    const string SetName = "UI Root/UI_SETNAME(Clone)", TipInfo = "UI Root/UI_TIPS/tips_info/info", RankList = "UI_RANK(Clone)/rank/list";
    readonly GameServerStandIn m_server = new GameServerStandIn();
    /// <summary>
    /// This is the identifier the game reports for the player, so roles created or queried under it
    /// belong to the running menu, as the RoleName checks show.
    /// </summary>
    readonly string m_device = SystemInfo.deviceUniqueIdentifier;

    public NetworkTests()
    {
        // A no-op logger silences the server's log output during the tests.
        m_server.Log = line => { };
        m_server.Start();
        NetConnect.s_iServerPort = m_server.TcpPort;
        HTTP.url = "http://127.0.0.1:" + m_server.HttpPort + "/index.php?r=pay/pay";
    }

    public override void Dispose()
    {
        NetConnect.StopThread();
        NetConnect.BreakConnect();
        m_server.Stop();
        base.Dispose();
    }

    // Messages come in on the network thread; frames run (with a short sleep) until their effect shows.
    static void Until(Func<bool> done)
    {
        var sw = Stopwatch.StartNew();
        while (!done())
        {
            // The condition is checked before the first frame, and the loop fails the test after 5
            // s of waiting.
            Assert.True(sw.ElapsedMilliseconds < 5000, "timed out");
            Thread.Sleep(10);
            Engine.Frame();
        }
    }

    static string TipText() { return Find<UILabel>(TipInfo).text; }
    /// <summary>
    /// Gives one value per ranking row in the list's child order: the sprite name for spr_rank and
    /// the label text for any other child.
    /// </summary>
    static string[] Rows(string child)
    {
        Transform list = Engine.FindExisting(RankList).transform;
        return Enumerable.Range(0, list.childCount).Select(i => list.GetChild(i).Find(child))
            .Select(t => child == "spr_rank" ? t.GetComponent<UISprite>().spriteName : t.GetComponent<UILabel>().text).ToArray();
    }

    [Fact]
    public void NoRoleOpensSetNameWhichRefusesBadNamesThenCreatesTheRoleAndAsksTheRanking()
    {
        // An existing role named "Taken" with 300 points makes the duplicate-name attempt fail and
        // later gives the ranking its second row.
        m_server.CreateRole("other", "Taken");
        m_server.RunEnd("other", 300);
        // The local best of 120 is what role creation uploads, as BestScore confirms afterwards.
        PlayerPrefs.SetInt("MaxScore", 120);
        StartToMenu();
        Run("click UI Root/UI_MAIN/btn_rank");
        Until(() => Engine.FindExisting(SetName) != null);
        // The tip label is cleared before each click, so Until waits for a fresh tip rather than
        // returning the previous one.
        string Try(string text)
        {
            Run("type " + SetName + "/window/name " + text);
            Find<UILabel>(TipInfo).text = "";
            Run("click " + SetName + "/window/btn");
            Until(() => TipText() != "");
            return TipText();
        }
        Assert.Equal("昵称不能为空!", Try(""));
        Assert.Equal("昵称不能包含敏感词汇,请重新输入!", Try("管理员"));
        // The word is refused inside a longer name as well as on its own.
        Assert.Equal("昵称不能包含敏感词汇,请重新输入!", Try("小管理员01"));
        // With reachability off, even a valid name gets the network tip; the later null RoleName
        // check shows that none of these attempts created a role.
        Application.internetReachability = NetworkReachability.NotReachable;
        Assert.Equal("无法连接到互联网,请检查当前的网络设置!", Try("Runner"));
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Assert.Equal("昵称已存在,请重新输入!", Try("Taken"));
        Assert.Null(m_server.RoleName(m_device));

        Assert.Equal("成功创建昵称!", Try("Runner"));
        Assert.Equal("Runner", m_server.RoleName(m_device));
        Run("click UI Root/UI_TIPS/tips_info/btn_sure");
        // Two rows are expected, "Taken" with 300 and then "Runner" with 120.
        Until(() => Engine.FindExisting(RankList).transform.childCount == 2);
        Assert.Null(Engine.FindExisting(SetName));
        Assert.Equal("Runner", PlayerPrefs.GetString("User_Name"));
        Assert.Equal(120, m_server.BestScore(m_device));
        Assert.Equal(new[] { "Taken", "Runner" }, Rows("lab_name"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LeaderboardShowsTheServersRankingAndOwnNameAndBestScore()
    {
        // The device's role "Me" has no run recorded, so only the local MaxScore of 450 can place
        // it between Ann's 900 and Bo's 100, which means opening the board sends it.
        m_server.CreateRole("a", "Ann"); m_server.RunEnd("a", 900);
        m_server.CreateRole("b", "Bo"); m_server.RunEnd("b", 100);
        m_server.CreateRole(m_device, "Me");
        PlayerPrefs.SetString("User_Name", "Me");
        PlayerPrefs.SetInt("MaxScore", 450);
        StartToMenu();
        Run("click UI Root/UI_MAIN/btn_rank");
        Until(() => Engine.FindExisting(RankList).transform.childCount == 3);

        Assert.Equal(new[] { "Ann", "Me", "Bo" }, Rows("lab_name"));
        Assert.Equal(new[] { "900", "450", "100" }, Rows("lab_score"));
        Assert.Equal(new[] { "icon_1", "icon_2", "icon_3" }, Rows("spr_rank"));
        Assert.Equal("Me", Find<UILabel>("UI_RANK(Clone)/rank/info/lab_name").text);
        Assert.Equal("450", Find<UILabel>("UI_RANK(Clone)/rank/info/lab_score").text);
        // The waiting overlay must be hidden once the ranking has been shown.
        Assert.False(Engine.FindExisting("UI Root/WAITING").activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void MailListAndReadMailResultsReachTheGame()
    {
        m_server.CreateRole(m_device, "Me");
        m_server.SendMail("Me", "Hi", "first");
        m_server.SendMail("Me", "Gift", "second", 1, 10001, 2);
        StartToMenu();
        Run("click UI Root/UI_MAIN/btn_rank"); // the menu connects (and logs in) from the leaderboard
        Until(() => GameSetting.MailList.Count == 2);
        Assert.Equal(new[] { "Hi", "Gift" }, GameSetting.MailList.Select(m => m.strTitle));
        int first = GameSetting.MailList[0].iMailId;

        // Reading the same id twice and then an unknown id must give three different results,
        // which are checked in log order.
        foreach (int id in new[] { first, first, 999 })
            Net.SendReq((int)EM_CSCOMMAND.C2S_READMAILREQ, NetRequest.ReadMailReq, id);
        Until(() => Engine.Log.Contains("无此邮件"));
        Assert.Equal(new[] { "读取邮件成功", "该邮件已读取", "无此邮件" }, Engine.Log.Where(l => l.StartsWith("读取邮件成功") || l.StartsWith("该邮件") || l.StartsWith("无此邮件")));

        // Clearing the list and asking again shows that the read state was kept on the server: the
        // first mail now has state 1 and the second still 0.
        GameSetting.MailList.Clear();
        Net.SendReq((int)EM_CSCOMMAND.C2S_MAILREQ, NetRequest.MailReq, 0);
        Until(() => GameSetting.MailList.Count == 2);
        Assert.Equal(new[] { 1, 0 }, GameSetting.MailList.Select(m => m.iState));
        Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
    }

    [Fact]
    public void ConnectingAgainListensToTheNewConnectionAndDisconnectingEndsTheListener()
    {
        m_server.CreateRole(m_device, "Me");
        m_server.RunEnd(m_device, 300);
        void ConnectAndWaitForTheRanking()
        {
            // A fresh list on each connect means a count of 1 proves that a ranking arrived over
            // that particular connection.
            GameSetting.RankList = new System.Collections.Generic.List<RPC_Protocol.tagRankInfo>();
            NetConnect.CreateConnect();
            Until(() => GameSetting.RankList.Count == 1);
        }
        ConnectAndWaitForTheRanking();
        // After StopThread alone, connecting twice in a row must still start a listener that
        // delivers each time.
        NetConnect.StopThread();
        ConnectAndWaitForTheRanking();
        ConnectAndWaitForTheRanking();
        Assert.Equal("Me", GameSetting.RankList[0].strName);

        // Disconnecting alone ends the listener too.
        var listener = (Thread)typeof(NetConnect).GetField("ms_Thread", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
        // The thread is fetched by reflection before the break so the same thread can be joined; a
        // true result from Join(2000) means it ended within 2 s.
        NetConnect.BreakConnect();
        Assert.True(listener.Join(2000));
    }

    [Fact]
    public void SendFailureShowsTheCheckYourNetworkTip()
    {
        // The server is stopped before the menu starts, and the tip is read straight after the
        // click with no frames run, so the failure has to show at once.
        m_server.Stop();
        StartToMenu();
        Run("click UI Root/UI_MAIN/btn_rank");
        Assert.Equal("获取服务器数据失败,请检查本地网络设置!", TipText());
    }

    [Fact]
    public void PaidPurchaseReportsDeviceTypeAndAmountToThePayServer()
    {
        StartToMenu();
        AndroidJavaObject.AnswerPaidForTest(true);
        GameSetting.CallPay("002");
        // The wait covers both the server's record and the game's log line, since they come by
        // different paths.
        Until(() => m_server.PayCounts.Count == 1 && Engine.Log.Contains("recorded 002 30"));
        Assert.Equal(new PayReport(m_device, "002", "30"), m_server.PayCounts[0]);

        // The unpaid purchase of "003" must add no record, even after frames and a 200 ms wait.
        AndroidJavaObject.AnswerPaidForTest(false);
        GameSetting.CallPay("003");
        Run("frames 5");
        Thread.Sleep(200);
        Assert.Single(m_server.PayCounts);
        Assert.Empty(Engine.Errors);
    }
}
