/*
 * Fills one tier row from an IntimacyInfo. Init looks up the row's four child widgets once and
 * keeps them, so each SetData call reuses them. SetData looks up strings through DataManager,
 * builds the bonus text and then shows the row.
 */
using UnityEngine;

/// <summary>
/// One intimacy tier row: its name, the points it starts at and its bonuses.
/// </summary>
public class Item_IntimacyGrade : MonoBehaviour
{
    private UISprite sprIcon;
    private UILabel labGrade;
    private UILabel labPoint;
    private UILabel labProperty;

    private bool bInit = false;

    private void Init()
    {
        if (bInit)
            return;
        bInit = true;
        sprIcon = transform.FindChild("Sprite_Icon").GetComponent<UISprite>();
        labGrade = transform.FindChild("Label_Grade").GetComponent<UILabel>();
        labPoint = transform.FindChild("Label_Point").GetComponent<UILabel>();
        labProperty = transform.FindChild("Label_Property").GetComponent<UILabel>();
    }

    /// <summary>
    /// Bonuses are listed one a line as "name+value", with "%" after the experience bonus.
    /// </summary>
    public void SetData(IntimacyInfo info)
    {
        Init();
        sprIcon.spriteName = info.iconName;
        labGrade.text = UnitySingleton<DataManager>.Instance.GetString(info.descId);
        labPoint.text = info.minPoint.ToString();
        // Cleared first so a reused row does not add to the previous tier's text; a tier with no
        // bonuses keeps an empty label.
        labProperty.text = string.Empty;
        for (int i = 0; i < info.propertyList.Count; i++)
        {
            // The shown name comes from the addition info of the bonus type; the name field only
            // decides the "%".
            labProperty.text += UnitySingleton<DataManager>.Instance.GetString(
                UnitySingleton<DataManager>.Instance.GetAddtionInfo(info.propertyList[i].type).NameIndex)
                + "+" + info.propertyList[i].value;
            if (info.propertyList[i].name == "EGAP_INTIMACY_EXP")
            {
                labProperty.text += "%";
            }
            // A newline goes only between entries, so two bonuses give "A+5\nB+10%" with no
            // trailing line break.
            if (i < info.propertyList.Count - 1)
            {
                labProperty.text += "\n";
            }
        }
        gameObject.SetActive(true);
    }
}
