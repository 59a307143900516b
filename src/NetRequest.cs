/*
 * Builders for outgoing messages. Each takes the untyped SendRequest argument list, copies values
 * by position into one protobuf request type, and returns the serialized stream for Net.SendReq.
 */
using ProtoBuf;
using System.IO;
using NetClient;
using RPC_Protocol;



public class NetRequest
{
    /// <summary>
    /// Arguments are cast by index, so a caller must pass exactly the right order and types. A
    /// boxed long where an int is expected, or too few arguments, throws here.
    /// </summary>
    public static MemoryStream LoginReq(params object[] args)
    {
        C2SLoginReq req = new C2SLoginReq();
        req.strAccount = (string)args[0];
        req.strPassword = (string)args[1];
        req.strPhoneType = (string)args[2];
        MemoryStream ms = new MemoryStream();
        // The stream is left positioned at its end. Net.SendReq reads it through Length and
        // GetBuffer, so no rewind is needed.
        Serializer.Serialize(ms, req);
        return ms;
    }

    public static MemoryStream CreateRoleReq(params object[] args)
    {
        C2SCreateRoleReq req = new C2SCreateRoleReq();
        req.iAvatarId = (int)args[0];
        req.strCharName = (string)args[1];
        MemoryStream ms = new MemoryStream();
        Serializer.Serialize(ms, req);
        return ms;
    }



    /// <summary>
    /// WaitRes calls this with (s_iMaxScore, 0, 0, 0, 0, string.Empty), giving a request with only
    /// the score set and an empty item string.
    /// </summary>
    public static MemoryStream RunEndReq(params object[] args)
    {
        C2SRunEndReq req = new C2SRunEndReq();
        req.iScore = (int)args[0];
        req.iMoney = (int)args[1];
        req.iStrength = (int)args[2];
        req.iLevel = (int)args[3];
        req.iExp = (int)args[4];
        req.strUseItem = (string)args[5];
        MemoryStream ms = new MemoryStream();
        Serializer.Serialize(ms, req);
        return ms;
    }

    //排行榜
    public static MemoryStream RankReq(params object[] args)
    {
        C2SRankReq req = new C2SRankReq();
        req.iPageIndex = (int)args[0];
        MemoryStream ms = new MemoryStream();
        Serializer.Serialize(ms, req);
        return ms;
    }

    //邮件
    public static MemoryStream MailReq(params object[] args)
    {
        C2SMailReq req = new C2SMailReq();
        req.iPageIndex = (int)args[0];
        MemoryStream ms = new MemoryStream();
        Serializer.Serialize(ms, req);
        return ms;
    }

    //读取某条邮件(状态)
    public static MemoryStream ReadMailReq(params object[] args)
    {
        C2SReadMailReq req = new C2SReadMailReq();
        req.iMailId = (int)args[0];
        MemoryStream ms = new MemoryStream();
        Serializer.Serialize(ms, req);
        return ms;
    }

    //购买道具
    public static MemoryStream MallBuyReq(params object[] args)
    {
        // Takes four int arguments in this order: pay type, pay number, item id, count.
        C2SMallBuyReq req = new C2SMallBuyReq();
        req.iPayType = (int)args[0];
        req.iPayNum = (int)args[1];
        req.iItemId = (int)args[2];
        req.iCount = (int)args[3];
        MemoryStream ms = new MemoryStream();
        Serializer.Serialize(ms, req);
        return ms;
    }

    //修改名片
    public static MemoryStream ModifyRoleInfoReq(params object[] args)
    {
        // Argument 0 is an int type, argument 1 the string.
        C2SModifyCardReq req = new C2SModifyCardReq();
        req.iType = (int)args[0];
        req.strCard = (string)args[1];
        MemoryStream ms = new MemoryStream();
        Serializer.Serialize(ms, req);
        return ms;
    }
}
