// Stand-in for the platform SDK (recharge, web pages, third-party calls): it pays nothing, it only logs.
using UnityEngine;

public class SDKManager
{
    public static SdkBridge sdk = new SdkBridge();

    public static void EventRecharge()
    {
        Debug.Log("SDK: recharge event");
    }

    public static void OpenIosWeb(string url)
    {
        Debug.Log("SDK: open web page " + url);
    }
}
