using UnityEngine;

/// <summary>
/// Pop-up of one pet skill: its icon, quality frame and level.
/// </summary>
public class UIPetSkillDesc : MonoBehaviour
{
    private UISprite sprIcon;
    private UISprite sprQuality;
    private UILabel labLevel;

    private bool bInit = false;

    private void Init()
    {
        if (bInit)
            return;
        bInit = true;
        sprIcon = transform.FindChild("Sprite_Icon").GetComponent<UISprite>();
        sprQuality = transform.FindChild("Sprite_Quality").GetComponent<UISprite>();
        labLevel = transform.FindChild("Label_Level").GetComponent<UILabel>();
    }

    /// <summary>
    /// petIndex is the pet that has the skill; the skill shows the same on every pet.
    /// </summary>
    public void SetData(uint skillId, uint skillLv, uint petIndex)
    {
        Init();
        sprIcon.spriteName = UnitySingleton<DataManager>.Instance.GetSkillByID((int)skillId).IconName;
        Skill_Lv lv = UnitySingleton<DataManager>.Instance.GetSkillLVInfo((int)skillId, (int)skillLv);
        sprQuality.enabled = lv != null;
        if (lv != null)
        {
            Helper.SetSkillQualityName(sprQuality, lv.Quality);
        }
        labLevel.text = "Lv." + skillLv;
        gameObject.SetActive(true);
    }
}
