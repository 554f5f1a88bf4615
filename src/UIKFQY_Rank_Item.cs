using UnityEngine;

/// <summary>
/// One row of the quiz ranking: rank, name, occupation portrait and luck.
/// </summary>
public class UIKFQY_Rank_Item : MonoBehaviour
{
    private UILabel labRank;
    private UILabel labName;
    private UISprite sprOcc;
    private UILabel labLucky;

    private bool bInit = false;

    private void Init()
    {
        if (bInit)
            return;
        bInit = true;
        labRank = transform.FindChild("Label_Rank").GetComponent<UILabel>();
        labName = transform.FindChild("Label_Name").GetComponent<UILabel>();
        sprOcc = transform.FindChild("Sprite_Occ").GetComponent<UISprite>();
        labLucky = transform.FindChild("Label_Lucky").GetComponent<UILabel>();
    }

    /// <summary>
    /// The portrait is the occupation's; occstage (the awakening stage) does not change it.
    /// </summary>
    public void SetData(int rank, string name, int occ, int occstage, int lucky)
    {
        Init();
        labRank.text = rank.ToString();
        labName.text = name;
        sprOcc.spriteName = Occupation.GetOccTexture((byte)occ);
        labLucky.text = lucky.ToString();
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
