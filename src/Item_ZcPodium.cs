using System.IO;
using ProtoBuf;
using UnityEngine;

/// <summary>
/// One podium place of the arena's top three: the player's name and dan (icon "Dan_" + dan), or
/// nobody.
/// </summary>
public class Item_ZcPodium : MonoBehaviour
{
    private GameObject objInfo;
    private GameObject objNoOne;
    private UILabel labName;
    private UISprite sprDan;

    private bool bInit = false;

    private void Init()
    {
        if (bInit)
            return;
        bInit = true;
        objInfo = transform.FindChild("Info").gameObject;
        objNoOne = transform.FindChild("NoOne").gameObject;
        labName = objInfo.transform.FindChild("Label_Name").GetComponent<UILabel>();
        sprDan = objInfo.transform.FindChild("Sprite_Dan").GetComponent<UISprite>();
    }

    /// <summary>
    /// data is the player's look: the protobuf body of its MSGS2C_PLAYER_INFO.
    /// </summary>
    public void Show(byte[] data, int dan)
    {
        Init();
        MSGS2C_PLAYER_INFO info;
        using (MemoryStream ms = new MemoryStream(data))
        {
            info = Serializer.Deserialize<MSGS2C_PLAYER_INFO>(ms);
        }
        labName.text = info.rolename;
        sprDan.spriteName = "Dan_" + dan;
        objInfo.SetActive(true);
        objNoOne.SetActive(false);
    }

    public void ShowNoOne()
    {
        Init();
        objInfo.SetActive(false);
        objNoOne.SetActive(true);
    }
}
