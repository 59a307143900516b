/*
 * Checks what follows a billing answer on the menu's gift screens. An unpaid answer shows a
 * failure tip and grants nothing. A paid answer grants gold and props, marks the newbie gift as
 * bought and reports pay counts to a GameServerStandIn's HTTP endpoint. Sounds stops every audio
 * source on the UI camera first, so isPlaying afterwards reflects only what the purchase played.
 * PayCalls counts Pay calls in the engine log to show that a refused repurchase makes no call.
 */
extern alias gameserver;
using System.Diagnostics;
using System.Linq;
using gameserver::GameServer;
using UnityEngine;
using Xunit;

// Job 20: pay results (MainApp.MsgPay) from the billing stand-in, and the pay count report.
public class PayTests : Menu2Test
{
    static AudioSource[] Sounds()
    {
        AudioSource[] s = Engine.FindExisting("UI Root/Camera").GetComponents<AudioSource>();
        foreach (AudioSource a in s) a.Stop();
        return s;
    }

    static int PayCalls() { return Engine.Log.Count(l => l.StartsWith("AndroidJavaObject.Call Pay(")); }

    [Fact]
    public void UnpaidShowsTheFailureTipAndGrantsNothing()
    {
        Launch();
        AudioSource[] sound = Sounds();
        Run("click UI Root/UI_MAIN/gift/1", "click UI Root/UI_NEWPLAYERGIFT/btn_buy");
        Assert.Contains("AndroidJavaObject.Call Pay(007)", Engine.Log);
        Assert.Equal("支付失败", Label(Tip + "info"));
        // The unpaid path must play source 0 and leave source 4 silent; the paid test expects
        // source 4 to play.
        Assert.True(sound[0].isPlaying && !sound[4].isPlaying);
        Assert.False(MainApp.s_bPay);
        Assert.NotNull(MainApp.s_delPayCallBack);                               // waits for the tip
        Run("click " + Tip + "btn_sure");
        // The callback is cleared only once the tip is confirmed, and the grants are checked after
        // that.
        Assert.Null(MainApp.s_delPayCallBack);
        Assert.False(GameSetting.s_bBuyNewPlayerGift);
        Assert.Equal(0, PlayerPrefs.GetInt(GameSetting.GOLD_NUMBER));
        Assert.Equal("goumai", Find<UISprite>("UI Root/UI_NEWPLAYERGIFT/btn_buy/Sprite").spriteName);
        Assert.StartsWith("refused", Run("send UI Root MsgPay 0"));            // only the billing stand-in answers
        Assert.Equal(0, PlayerPrefs.GetInt(GameSetting.GOLD_NUMBER));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PaidGrantsTheGoodsAndReportsThePayCount()
    {
        var server = new GameServerStandIn();
        server.Start();
        try
        {
            Launch();
            // HTTP.url is set after Launch, so the pay count reports go to this server's port.
            HTTP.url = "http://127.0.0.1:" + server.HttpPort + "/index.php?r=pay/pay";
            AndroidJavaObject.AnswerPaidForTest(true);
            AudioSource[] sound = Sounds();
            Run("click UI Root/UI_MAIN/gift/2", "click UI Root/UI_RUNGIFT/btn_buy");       // run gift, 008
            Assert.Equal("支付成功", Label(Tip + "info"));
            Assert.True(sound[4].isPlaying);
            Run("click " + Tip + "btn_sure", "click UI Root/UI_RUNGIFT/btn_close");
            Run("click UI Root/UI_MAIN/gift/1", "click UI Root/UI_NEWPLAYERGIFT/btn_buy", "click " + Tip + "btn_sure");   // newbie gift, 007
            Assert.Equal(120000, PlayerPrefs.GetInt(GameSetting.GOLD_NUMBER));
            Assert.Equal("10001,7,10002,5,10003,7,10004,0,", PlayerPrefs.GetString(GameSetting.PROPERTY_INFO));
            Assert.Equal("yigoumai", Find<UISprite>("UI Root/UI_NEWPLAYERGIFT/btn_buy/Sprite").spriteName);

            int calls = PayCalls();
            // The count is taken before the click so the assertion can show that no Pay call was
            // added.
            Run("click UI Root/UI_NEWPLAYERGIFT/btn_buy");                      // bought once only: a tip, no pay
            Assert.Equal("新手特惠礼包只能购买一次!", Label(Tip + "info"));
            Assert.Equal(calls, PayCalls());

            // Frames run until both reports arrive or 5 s pass, then two more frames run, and the
            // reports are sorted by Type so the order they were sent in does not matter.
            var sw = Stopwatch.StartNew();
            while (server.PayCounts.Count < 2 && sw.ElapsedMilliseconds < 5000) Run("frames 1");
            Run("frames 2");
            Assert.Equal(new[] { new PayReport("stand-in-device-0001", "007", "10"), new PayReport("stand-in-device-0001", "008", "25") }, server.PayCounts.OrderBy(p => p.Type));
            Assert.Empty(Engine.Errors);
        }
        finally { server.Stop(); }
    }
}
