using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Mail list of the mail window: shows the player's mails a page at a time in its UIMailItem rows
/// (a page holds as many mails as there are rows).
/// </summary>
public class UIMailPanel : MonoBehaviour
{
    /// <summary>
    /// The player's mails in list order; the network handler fills it and sets bRefresh.
    /// </summary>
    public static List<MailInfo> mailList = new List<MailInfo>();
    public static bool bRefresh = false;
    private static int curPage = 0;
    private static int pageSize = 0;

    private UIMailItem[] items;
    private bool bInit = false;

    private void Init()
    {
        if (bInit)
            return;
        bInit = true;
        items = gameObject.GetComponentsInChildren<UIMailItem>(true);
        pageSize = items.Length;
    }

    /// <summary>
    /// Turns the page by delta, kept within the pages there are; the rows redraw on the next
    /// FixedUpdate.
    /// </summary>
    public static void UpdatePage(int delta)
    {
        curPage += delta;
        ClampPage();
        bRefresh = true;
    }

    private static void ClampPage()
    {
        int pageCount = pageSize > 0 ? (mailList.Count + pageSize - 1) / pageSize : 1;
        if (curPage > pageCount - 1)
            curPage = pageCount - 1;
        if (curPage < 0)
            curPage = 0;
    }

    private void OnEnable()
    {
        bRefresh = true;
    }

    private void FixedUpdate()
    {
        if (bRefresh)
        {
            bRefresh = false;
            ShowPage();
        }
    }

    private void ShowPage()
    {
        Init();
        // The list may have shrunk since the page was chosen.
        ClampPage();
        for (int i = 0; i < items.Length; i++)
        {
            int index = curPage * items.Length + i;
            if (index < mailList.Count)
            {
                items[i].SetData(mailList[index]);
            }
            else
            {
                items[i].SetEmpty();
            }
        }
    }
}
