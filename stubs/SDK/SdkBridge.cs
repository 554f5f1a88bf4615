// Stand-in for the platform SDK's native bridge: a call is logged and goes nowhere.
using UnityEngine;

public class SdkBridge
{
    public void TryCallFunction(string fn, string arg)
    {
        Debug.Log("SDK: " + fn + "(" + arg + ")");
    }
}
