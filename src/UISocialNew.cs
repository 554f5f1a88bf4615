using UnityEngine;

/// <summary>
/// Social window. SelectType is the list shown: 1 friends, 2 recent contacts, 3 foes, 4 blocked.
/// </summary>
public class UISocialNew : MonoBehaviour
{
    public static int SelectType = 1;
}
