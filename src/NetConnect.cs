/*
 * Holds one shared game-server client in static fields and runs a background thread that reads its
 * replies. CreateConnect builds the client, connects, starts the listener and sends a login
 * request. GetNetClient creates the connection on first use, so Net.SendReq can be called without
 * setup. WaitRes decodes each reply by command id with protobuf and passes results to the main
 * thread through GameSetting fields and MainApp flags. ms_Listening is the only stop signal:
 * clearing it through BreakConnect or StopThread ends the read loop after its current pass.
 */
using ProtoBuf;
using System.IO;
using System.Threading;
using NetClient;
using RPC_Protocol;
using UnityEngine;
using System;

public class NetConnect
{
    #region Attribute

    /// <summary>
    /// The single listener thread; StartThread waits for a live one to finish before replacing it.
    /// </summary>
    private static Thread ms_Thread;
    private static NetClient.NetClient ms_Client = null;
    /// <summary>
    /// Read by the listener loop on every pass and written from the calling thread.
    /// </summary>
    private static bool ms_Listening;
    public static string s_strServerIp = "203.0.113.10";
    public static int s_iServerPort = 20005;
    #endregion

    #region Method

    /// <summary>
    ///创建连接
    ///</summary>
    ///
    public static void CreateConnect()
    {
        ms_Client = new NetClient.NetClient(s_strServerIp, s_iServerPort);
        if (ms_Client == null)
        {
            Debug.LogError("Client connect failed!");
            return;
        }
        // If the new client already reports a connection, no listener thread is started and no
        // login is sent.
        if (ms_Client.IsConnection())
        {
            return;
        }
        ms_Client.Connect();
        ms_Listening = true;
        StartThread();
        if (!ms_Thread.IsAlive)
        {
            Debug.Log("网络线程已关闭");
        }
        // The device's unique identifier is sent as both account and password, followed by the
        // device model, matching LoginReq's three string arguments in order.
        Net.SendReq((int)EM_CSCOMMAND.C2S_LOGINREQ, NetRequest.LoginReq, SystemInfo.deviceUniqueIdentifier, SystemInfo.deviceUniqueIdentifier,SystemInfo.deviceModel);
    }

    //得到网络连接
    public static NetClient.NetClient GetNetClient()
    {
        // SendReq inside CreateConnect calls back here after ms_Client is already set, so this
        // does not recurse.
        if (ms_Client == null)
        {
            CreateConnect();
        }
        return ms_Client;
    }

    //是否成功接入网络
    public static bool IsConnect()
    {
        if (ms_Client != null)
        {
            return ms_Client.IsConnection();
        }
        return false;
    }

    //重新连接
    public static bool ReConnect()
    {
        // Reconnecting only delegates to the client; it neither restarts the listener nor sends a
        // new login.
        if (ms_Client != null)
        {
            return ms_Client.ReConnect();
        }
        return false;
    }

    //断开网络连接
    public static void BreakConnect()
    {
        if (ms_Client == null)
        {
            return;
        }
        ms_Client.DisConnect();
        ms_Listening = false;
        // The thread reference is dropped without a Join, so the old thread may still finish its
        // current receive after this returns.
        ms_Thread = null;
    }

    //循环开启监听网络返回消息（旧的监听线程还在时先停下它，新线程监听新的连接）
    private static void StartThread()
    {
        if (ms_Thread != null && ms_Thread.IsAlive)
        {
            ms_Listening = false;
            ms_Thread.Join();
        }
        ms_Listening = true;
        // The lambda fetches the client when the thread runs, not when it is created.
        ThreadStart ts = new ThreadStart(()=>{
            WaitRes(GetNetClient());
        });
        ms_Thread = new Thread(ts);
        ms_Thread.IsBackground = true;
        ms_Thread.Start();
    }

    //消息的监听与保存，因为U3D不线程安全
    public static void WaitRes(NetClient.NetClient client)
    {
        while (ms_Listening)
        {
            object result = client.RecvMsg();
            // A null result is skipped and the loop polls again.
            if(result != null)
            {
                tagNetMsg msg = (tagNetMsg)result;
                MemoryStream netStream = new MemoryStream(msg._Buffer);
                Debug.Log("ID=" + msg._iCmd + " Length =" + netStream.Length);
                
                switch (msg._iCmd)
                {
                        //登录
                    case (int)EM_CSCOMMAND.S2C_LOGINACK:
                        S2CLoginAck login_Rsp = Serializer.Deserialize<S2CLoginAck>(netStream);
                        Debug.Log("login result = " + login_Rsp.iResult);
                        // On these two results the local best score is uploaded as a run end, with
                        // every other field 0 or empty, and then page 0 of the rank list is
                        // requested. The S2C_RANKACK reply later sets bRankCallback. Any other
                        // result only sets bLoginCallBack.
                        if (login_Rsp.iResult == 0 || login_Rsp.iResult == -3)
                        {//登录成功或已在线
                            Net.SendReq((int)EM_CSCOMMAND.C2S_RUNENDREQ, NetRequest.RunEndReq, GameSetting.s_iMaxScore,0,0,0,0,string.Empty);
                            Net.SendReq((int)EM_CSCOMMAND.C2S_RANKREQ, NetRequest.RankReq, 0);
                        }
                        else
                            MainApp.bLoginCallBack = true;
                        break;
                        //创建角色
                    case (int)EM_CSCOMMAND.S2C_CREATEROLEACK:
                        S2CCreateRoleAck createrole_Rsp = Serializer.Deserialize<S2CCreateRoleAck>(netStream);
                        tagPlayerInfo playerInfo = createrole_Rsp.playerInfo;
                        Debug.Log("creat role result = " + createrole_Rsp.iResult);
                        // Success sets bResultSetName even when playerInfo is null; any other
                        // result sets bResultSetName_ instead.
                        if (createrole_Rsp.iResult == (int)ERROR_RESULT.Success)
                        {
                            Debug.Log("CreateRole Success");
                            if (playerInfo == null)
                            {
                                Debug.Log("playerInfo is null!");
                            }

                            MainApp.bResultSetName = true;
                        }
                        else
                        {
                            MainApp.bResultSetName_ = true;
                        }
                        break;
                        //排行榜
                    case (int)EM_CSCOMMAND.S2C_RANKACK:
                        S2CRankAck rank_Rsp = Serializer.Deserialize<S2CRankAck>(netStream);
                        // The whole list is replaced, and bRankCallback then tells the main thread
                        // it can read it.
                        GameSetting.RankList = rank_Rsp.rankList;
                        Debug.Log("RankListCount = " + rank_Rsp.rankList.Count);
                        MainApp.bRankCallback = true;
                        break;

                        //商城购买道具
                    case (int)EM_CSCOMMAND.S2C_MALLBUYACK:
                         S2CMallBuyAck mallbuy_Rsp = Serializer.Deserialize<S2CMallBuyAck>(netStream);
                        if(mallbuy_Rsp.iResult == 0)
                        {
                             Debug.Log("Success");
                        }
                        else if(mallbuy_Rsp.iResult == -1)
                        {
                             Debug.Log("Diamond is not enough");
                        }
                        else if(mallbuy_Rsp.iResult == -2)
                        {
                             Debug.Log("Gold is not enough");
                        }
                        // Results other than 0, -1 and -2 are not logged.
                        break;

                        //读取邮件
                    case (int)EM_CSCOMMAND.S2C_READMAILACK:
                        S2CReadMailAck readmail_Rsp = Serializer.Deserialize<S2CReadMailAck>(netStream);
                        if(readmail_Rsp.iResult == 0)
                        {
                            Debug.Log("读取邮件成功");
                        }
                        else if(readmail_Rsp.iResult == -1)
                        {
                            Debug.Log("该邮件已读取");
                        }
                        else
                        {
                            Debug.Log("无此邮件");
                        }
                        break;
                        //读取邮件列表
                    case (int)EM_CSCOMMAND.S2C_MAILNTF:
                        S2CMailNtf mail_Rsp = Serializer.Deserialize<S2CMailNtf>(netStream);
                        GameSetting.MailList = mail_Rsp.mailList;
                        Debug.Log("邮件数量=" + mail_Rsp.mailList.Count);
                        break;
                    default:
                        // Unknown command ids are logged and otherwise dropped, and the loop keeps
                        // running.
                        Debug.Log("error protocol id =" + msg._iCmd);
                        break;
                }
            }
        }
    }

    //停止监听线程
    public static void StopThread()
    {
        // Only clears the flag; the client stays connected and ms_Thread keeps its reference.
        ms_Listening = false;
    }
    #endregion
}
