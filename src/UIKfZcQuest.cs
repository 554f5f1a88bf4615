using System.Collections.Generic;

/// <summary>
/// Cross-server arena quest window. The rest of the game stores each quest's state by quest id
/// (the host's `set` stands in for it; 0 running, 1 reward ready, 2 claimed); the red dot shows while a reward is ready.
/// </summary>
public class UIKfZcQuest : UIWindow
{
    public static bool bRedTip = false;
    public static Dictionary<int, int> questState = new Dictionary<int, int>();

    public static void CheckRedTip()
    {
        bRedTip = questState.ContainsValue(1);
    }

    public static void ClearData()
    {
        questState.Clear();
        bRedTip = false;
    }
}
