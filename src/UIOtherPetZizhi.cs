/*
 * Shows one talent entry of a pet for a given group, or the None placeholder when the pet has
 * neither of the group's two candidate talents. SetData checks SID1 first and falls back to SID2;
 * SetZizhiInfo then fills the icon, name, level and description.
 */
using UnityEngine;

public class UIOtherPetZizhi : MonoBehaviour 
{
	UILabel LabDesc;
	UILabel LabName;
	UILabel LabLV;
	UISprite sprIcon;
	UISprite sprQuan;
	GameObject objNone;
	Transform tranShow;
	
	bool bInit = false;
	
	void Init()
	{
		if (bInit)
			return;
		
		bInit = true;
		tranShow = transform.FindChild("Show");
		LabDesc = tranShow.FindChild("LabDesc").GetComponent<UILabel>();
		LabName = tranShow.FindChild("LabName").GetComponent<UILabel>();
		LabLV = tranShow.FindChild("LabLV").GetComponent<UILabel>();
		
		sprIcon = tranShow.FindChild("sprIcon").GetComponent<UISprite>();
		sprQuan = tranShow.FindChild("sprQuan").GetComponent<UISprite>();
		
		objNone = transform.FindChild("None").gameObject;
	}
	
	public void SetData(int group, PetData pData)
	{
		Init();
		OnePetInfo info = UnitySingleton<DataManager>.Instance.GetPetInfoByIndex(pData.Index);
		if (info == null)
		{
			if (LOG.LogError)
			{
				Debug.LogError("Not Find This Pet By Index " + pData.Index);
			}
			return;
		}
		
		// Reset to the placeholder on each call. An unknown pet index returns before this point
		// and leaves the previous display.
		objNone.SetActive(true);
		tranShow.gameObject.SetActive(false);
		
		PetTalentIInfo pTI = info.petTalent.GetTalentInfo(group);
		if (pTI != null)
		{
			PetTalentAddInfo pTAI = pData.GetTalentAddInfo(pTI.SID1);
			if (pTAI != null)
			{
				SetZizhiInfo(pTAI);
			}
			else
			{
				pTAI = pData.GetTalentAddInfo(pTI.SID2);
				if (pTAI != null)
				{
					SetZizhiInfo(pTAI);
				}
			}
		}
	}
	
	void SetZizhiInfo(PetTalentAddInfo pTAI)
	{
		objNone.SetActive(false);
		tranShow.gameObject.SetActive(true);
		
		PetTalentInfo pTI = UnitySingleton<DataManager>.Instance.GetPetTalentInfo((int)pTAI.TalentID);
		
		// If the talent config is missing, the Show group is still made visible with its earlier
		// contents.
		if (pTI != null)
		{
			sprIcon.spriteName = pTI.IconName;
			LabName.text = UnitySingleton<DataManager>.Instance.GetString(pTI.NameIndex);
			
			PetTalentLevel pL = UnitySingleton<DataManager>.Instance.GetPetTalentLevelInfo(pTI, (int)pTAI.TalentLv);
			int maxLv = pTI.petTLevel.Count;
			// The maximum is the count of configured levels; level 3 of 5 levels shows "(3/5)".
			LabLV.text = "(" + pTAI.TalentLv.ToString() + "/" + maxLv.ToString() + ")";
			
			if (pL != null)
			{
				Helper.SetSkillQualityName(sprQuan, pL.Quality);
				
				// The description template takes its arguments from LabDPro split on the
				// full-width comma.
				LabDesc.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(pL.LabDesc), pL.LabDPro.Split('，'));
			}
		}
	}
}
