/*
 * Fills a panel with the checked player's showcased pet: a pooled 3D model, up to three skill
 * icons, four equipment slots and three UIOtherPetZizhi entries. Show resolves the pet from
 * CheckPlayer.petShowData.PetID and, if the pet is found, runs the Set steps against the shared pd
 * field. The model is fetched from PoolManager with a callback and returned to the pool on clear,
 * keyed by the model name. Skill slots are renamed "skillID,skillLv" so that a name in that form
 * passed to _OnClick can be parsed back into the skill to describe.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIOtherPet : MonoBehaviour 
{
    UILabel lab_name;
    UILabel lab_power;
    UILabel lab_lv;

    UILabel lab_left;
    UILabel lab_mid;
    UILabel lab_right;

    /// <summary>
    /// Pet index passed to the skill detail panel together with the clicked skill.
    /// </summary>
    uint curPetIndex = 0;
    UISprite sli_Exp;
    UISlider sli_Star;
    UIPetSkillDesc uiSkillDetail;

    Transform tModelPos;

    Transform[] tSkill = new Transform[3];
    Transform[] tEquip = new Transform[4];

    string curPetModelName = string.Empty;
    /// <summary>
    /// Model ID currently shown. A value of 0 means none, which forces the next SetModel to load.
    /// </summary>
    int curShowModelID = 0;
    float posY = 0;
    float fScale = 1f;

    bool bInit = false;
    PetData pd;
    GameObject objModel;
	
    UIOtherPetZizhi PZz1;
    UIOtherPetZizhi PZz2;
    UIOtherPetZizhi PZz3;

    private void InitComponent()
    {
        if (bInit)
            return;

        bInit = true;

        Transform tran = this.transform.FindChild("PetModel");
        tModelPos = tran.FindChild("ModelPos/ModelPos");
        lab_name = tran.FindChild("lab_name").GetComponent<UILabel>();
        lab_power = tran.FindChild("lab_power").GetComponent<UILabel>();
        lab_lv = tran.FindChild("lab_lv").GetComponent<UILabel>();

        lab_left = tran.FindChild("lab_left").GetComponent<UILabel>();
        lab_mid = tran.FindChild("lab_mid").GetComponent<UILabel>();
        lab_right = tran.FindChild("lab_right").GetComponent<UILabel>();

        sli_Exp = tran.FindChild("sli_Exp").GetComponent<UISprite>();
        sli_Star = tran.FindChild("sli_Star").GetComponent<UISlider>();

        uiSkillDetail = tran.FindChild("UISkillDesc").GetComponent<UIPetSkillDesc>();
        for (int i = 0; i < 3; i++)
        {
            tSkill[i] = tran.FindChild("Skill"+i);
        }
        for (int i = 0; i < 4; i++)
        {
            tEquip[i] = tran.FindChild("Equip"+i);
        }

        PZz1 = transform.FindChild("PetZizhi/I1").GetComponent<UIOtherPetZizhi>();
        PZz2 = transform.FindChild("PetZizhi/I2").GetComponent<UIOtherPetZizhi>();
        PZz3 = transform.FindChild("PetZizhi/I3").GetComponent<UIOtherPetZizhi>();
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
        InitComponent();
        
        if (UnitySingleton<PlayerManager>.Instance.CheckPlayer == null)
            return;

        // With no pet for the show ID, every part of the panel keeps its earlier content.
        pd = UnitySingleton<PlayerManager>.Instance.CheckPlayer.GetPetData(UnitySingleton<PlayerManager>.Instance.CheckPlayer.petShowData.PetID);
        if (pd != null)
        {
            curPetIndex = pd.Index;
            //base
            SetPetBase();
            //model
            SetModel();
            //skill
            SetPetSkill();
            //equip
            SetPetEquip();
            //zizhi
            SetPetZizhi();
        }
    }
	
		
    void SetModel()
    {
        OnePetInfo info = UnitySingleton<DataManager>.Instance.GetPetInfoByIndex(pd.Index);
        
        // Loads only when the model ID changes. ClearModel runs before curPetModelName is
        // overwritten, so the old object goes back to the pool under its own name. Scale and
        // height are stored here for SetModelInfo to apply after the load.
        if (curShowModelID != info.baseinfo.ModelID)
        {
            ClearModel();
            curShowModelID = info.baseinfo.ModelID;
            curPetModelName = UnitySingleton<DataManager>.Instance.GetModelName(curShowModelID);
            fScale = info.baseinfo.PetFcubage;
            posY = info.baseinfo.PetHighOffset;
            UnitySingleton<PoolManager>.Instance.TryGetPoolObject(curPetModelName, AssetType.Model, OnModelLoadEnd);    
        }
    }

    void ClearModel()
    {
        curShowModelID = 0;
        if (objModel != null)
        {
            // Without a model name there is no pool key, so the object is destroyed instead of
            // pooled.
            if (string.IsNullOrEmpty(curPetModelName))
            {
                DestroyObject(objModel);
            }
            else
            {
                UnitySingleton<PoolManager>.Instance.BackPool(curPetModelName, objModel);
            }
            objModel = null;
        }
    }

    public void OnModelLoadEnd(Pool modelPool)
    {
        // A null pool leaves objModel unset; the error is logged only when LOG.LogError is on.
        if (modelPool == null)
        {
            if (LOG.LogError)
            {
                Debug.LogError("创建模型错误：" + curPetModelName);
            }
            return;
        }

        objModel = modelPool.GetObject() as GameObject;
        SetModelInfo();
    }
	
    void SetModelInfo()
    {
        if (objModel != null)
        {
            objModel.gameObject.SetActive(true);
            objModel.transform.parent = tModelPos;
            // The model is lifted by posY and scaled uniformly by fScale from the pet config. The
            // holder, not the model, carries the 180-degree turn.
            objModel.transform.localPosition = new Vector3(0, posY, 0);
            objModel.transform.localScale = Vector3.one * fScale;

            tModelPos.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
            objModel.transform.localRotation = Quaternion.identity;
        }
    }




    void SetPetBase()
    {
    }

    void SetPetSkill()
    {
        uint skillID = 0;
        uint skillLv = 0;
        for (int i = 0; i < 3; i++)
        {
            // Slot i is hidden when the pet has fewer than i+1 skills; with 2 skills, slot 2 is
            // hidden. A skill ID unknown to the game data also hides its slot.
            if (i > pd.PetCurSkill.Count - 1)
            {
                tSkill[i].gameObject.SetActive(false);
            }
            else
            {
                skillID = pd.PetCurSkill[i].skillID;
                skillLv = pd.PetCurSkill[i].skillLv;
                if (UnitySingleton<DataManager>.Instance.GameHaveThisSkill((int)skillID))
                {
                    tSkill[i].FindChild("icon").GetComponent<UISprite>().spriteName = UnitySingleton<DataManager>.Instance.GetSkillByID((int)skillID).IconName;
                    Skill_Lv lv = UnitySingleton<DataManager>.Instance.GetSkillLVInfo((int)skillID, (int)skillLv);
                    if (lv != null)
                    {
                        Helper.SetSkillQualityName(tSkill[i].FindChild("quan").GetComponent<UISprite>(), lv.Quality);
                    }
                    else
                    {
                        // Without level info the quality frame is turned off, but the icon still
                        // shows.
                        tSkill[i].FindChild("quan").GetComponent<UISprite>().enabled = false;                       
                    }

                    tSkill[i].gameObject.SetActive(true);
                    // Renaming the slot encodes the skill so _OnClick can recover it by splitting
                    // on the comma.
                    tSkill[i].name = skillID + "," + skillLv;
                }
                else
                {
                    tSkill[i].gameObject.SetActive(false);
                }
            }
        }
    }

    void SetPetEquip()
    {
        List<PetEquipSever> ls = UnitySingleton<PlayerManager>.Instance.CheckPlayer.GetPetEquip(pd.ID);

        // All four slots are hidden first, so afterwards only positions that have equipment are
        // shown.
        for (int j = 0; j < 4; j++)
        {
            tEquip[j].gameObject.SetActive(false);
        }

        int goodIndex = 0;
        int upLevel = 0;
        for (int i = 0; i < ls.Count; i++)
        {
            // EquipPos is 1-based: position 1 fills slot 0, and positions outside 1..4 are
            // ignored.
            int index = (int)ls[i].EquipPos - 1;
            if (index >= 0 && index < 4)
            {
                tEquip[index].gameObject.SetActive(true);
                upLevel = (int)ls[i].upLevel;
                goodIndex = (int)ls[i].eIndex;

                if (UnitySingleton<DataManager>.Instance.GameHaveThisPetGood((int)ls[i].eIndex))
                {
                    tEquip[index].FindChild("icon").GetComponent<UISprite>().enabled = true;
                    tEquip[index].FindChild("quan").GetComponent<UISprite>().enabled = false;
                    // Upgrade level 0 shows no text; any other value shows as "+N", so 3 gives
                    // "+3".
                    tEquip[index].FindChild("lab").GetComponent<UILabel>().text = upLevel == 0 ? string.Empty : "+" + upLevel.ToString();
                    tEquip[index].FindChild("icon").GetComponent<UISprite>().spriteName = UnitySingleton<DataManager>.Instance.GetPetGood(goodIndex).IconName;
                    Helper.SetGoodQualityName(tEquip[index].FindChild("quan").GetComponent<UISprite>(), UnitySingleton<DataManager>.Instance.GetPetGood(goodIndex).quality);
                }
            }
        }        
    }

    void SetPetZizhi()
    {
        PZz1.SetData(1, pd);
        PZz2.SetData(2, pd);
        PZz3.SetData(3, pd);
    }

    public void _OnClick(string btnName)
    {
        if (!string.IsNullOrEmpty(btnName))
        {
            uint skillid = 0;
            uint skillLv = 0;
            // Only names with exactly two comma-separated parts are used. A part that fails to
            // parse stays 0, and a skill ID of 0 opens nothing. For example, "1203,5" shows skill
            // 1203 at level 5.
            string[] ss = btnName.Split(',');
            if (ss.Length == 2)
            {
                uint.TryParse(ss[0], out skillid);
                uint.TryParse(ss[1], out skillLv);

                if (skillid > 0)
                {
                    uiSkillDetail.SetData(skillid, skillLv, curPetIndex);
                }
            }            
        }
    }
}
