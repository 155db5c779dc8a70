/*
 * Sends one GET request to strDomain followed by the device's unique identifier, and only over a
 * local-area connection.
 */
using UnityEngine;
using System.Collections;

public class HttpManager : MonoBehaviour
{
    public string strDomain = "http://192.168.1.107";
    private string strSelf;
    private static HttpManager m_HttpManager;
    private static bool m_BeLogin = true;                    //登录状态
   
    void Start()
    {
        strSelf = SystemInfo.deviceUniqueIdentifier;
    }
   
    public void SendInfo()
    {
        StartCoroutine(SendHttp());
    }

    IEnumerator SendHttp()
    {
        string strURL = strDomain + "/" + strSelf;

        //检测是否能上网
        if (CheckNet())
        {
            WWW www = new WWW(strURL);
            yield return www;
            // m_BeLogin is static, so after the first completed request CheckNet returns false for
            // every instance for the rest of the run.
            m_BeLogin = false;
        }
    }

    //检查网络
    bool CheckNet()
    {
        if (m_BeLogin && Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork )
        {
            return true;
        }
        return false;
    }
}
