/*
 * Sends one request: a caller-supplied delegate serializes the arguments into a stream, and the
 * shared client sends it under a command id.
 */
using System.IO;
using NetClient;
using RPC_Protocol;
using UnityEngine;

public class Net
{
    public delegate MemoryStream SendRequest(params object[] args);

    public static void SendReq(int cmd, SendRequest sr, params object[] args)
    {
        // GetNetClient creates and connects a client first if none exists.
        NetClient.NetClient netClient = NetConnect.GetNetClient();
        MemoryStream ms = new MemoryStream();
        if (sr != null)
        {
            ms = sr(args);
        }
        else
            Debug.LogError("Protocol is null");
        // GetBuffer can be longer than the written data, so the real length is passed alongside
        // it. A failed send shows an on-screen tip instead of throwing.
        if (!netClient.Send(cmd, (int)ms.Length, ms.GetBuffer()))
        {
            GUITips.ShowInfo("获取服务器数据失败,请检查本地网络设置!",2);
        }
        else
        {
            Debug.Log("client connected success  " + cmd);
        }
    }
}
