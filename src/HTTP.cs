using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HTTP
{
    public HTTP()
    {
    }

    public static string url = "http://203.0.113.10:81/index.php?r=pay/pay";

    
    public static IEnumerator PayCount()
    {
        var type = GameSetting.s_strPayType;
        var cost = 0;
        // Codes are matched as exact strings, so "002" sets cost to 30 while "2" falls to default.
        switch (type)
        {
            case "001":
                cost = 6; break;
            case "002":
                cost = 30; break;
            case "003":
                cost = 10; break;
            case "004":
                cost = 16; break;
            case "005":
                cost = 20; break;
            case "006":
                cost = 10; break;
            case "007":
                cost = 10; break;
            case "008":
                cost = 25; break;
            case "009":
                cost = 10; break;
            case "010":
                cost = 15; break;
            case "011":
                cost = 15; break;
            case "012":
                cost = 20; break;
            case "013":
                cost = 30; break;
            case "014":
                cost = 2; break;
            case "015":
                cost = 2; break;
            case "016":
                cost = 8; break;
            case "017":
                cost = 1; break;
            case "018":
                cost = 5; break;
            case "019":
                cost = 10; break;
            case "020":
                cost = 20; break;
            case "021":
                cost = 25; break;
            case "022":
                cost = 2; break;
            // An unknown code is logged, but the request is still sent, with money=0.
            default:
                Debug.LogError("paytype error " + type);
                break;
        }
        // For code "014" the appended part is "&device=" plus the device code, then
        // "&type=014&money=2". Values are joined without URL escaping.
        var _url = url + "&device=" + GameSetting.s_strDeviceCode + "&type=" + type + "&money=" + cost;//存url，随着字段类型增加而变化
        Debug.Log(_url);
        var www = new WWW(_url);//往服务器存数据
        // Yielding the WWW suspends the coroutine until the download finishes or fails.
        yield return www;
        Debug.Log(www.progress);
        if (www.error != null)
            Debug.LogError(www.error);
        else
            Debug.Log(www.text);
    }
}
