/*
 * Shows a first-recharge reward window. On Show it fills in the player's worn title, the combat
 * power and the preview models for the character and weapon, picked by the main player's
 * occupation. Reward items and the claim state come from the static curInfo. Nothing here assigns
 * curInfo; SetData reads it when FixedUpdate sees bUpdate raised. The claim button either opens
 * the recharge screen or sends a reward request, depending on curResult. bUpdateReward switches
 * the view to the claimed state.
 */
using Logic;
using System;
using UnityEngine;
public class UIFirstRecharge : UIWindow
{
	/// <summary>
	/// Lets Init look up the child objects only once, whether Show or SetData runs first.
	/// </summary>
	private bool bInit;
	private UILabel labGet;
	private GameObject btnGet;
	private GameObject sprGet;
	/// <summary>
	/// Last state passed to UpdateResult: 0 means not recharged yet and 2 means claimed. GetReward
	/// branches on it.
	/// </summary>
	private int curResult;

	public static FirstRechargeInfo curInfo;
	/// <summary>
	/// Static flags that FixedUpdate polls and clears, so they are shared by every instance of this
	/// window.
	/// </summary>
	public static bool bUpdate = false;
	public static bool bUpdateReward = false;

    public static bool RedTip = false; //活动红点
    public static int State;          //活动领取状态

    /// <summary>
    /// Fixed at five slots. Init and SetData both loop to 5, so the prefab needs children
    /// Item_Goods0 through Item_Goods4.
    /// </summary>
    private Item_Good[] itemGoods = new Item_Good[5];
    //称号
    UISprite sprThisTitle;      //佩戴的称号  
    UILabel lab_ThisTitleDes;
    UILabel lab_Zhanli;         //角色战力
    //模型列表
    GameObject obj_Mpos_Character;
    GameObject obj_Mpos_Weapon;

    Item_UIModelShow Character_MPos;                //角色显示            
    Item_UIModelShow Weapon_MPos;                   //武器显示

    void Init()
	{
		if (bInit)
			return;
		bInit = true;

		labGet = transform.FindChild("btn_Get/Label").GetComponent<UILabel>();
		btnGet = transform.FindChild("btn_Get").gameObject;
		sprGet = transform.FindChild("SprGet").gameObject;
		for (int i = 0; i < 5; ++i)
		{
			itemGoods[i] = transform.FindChild("Item_Goods" + i).GetComponent<Item_Good>();
		}
        //称号
        sprThisTitle = transform.Find("Title/ThisTitle").GetComponent<UISprite>();
        lab_ThisTitleDes = transform.Find("Title/ThisTitleDes").GetComponent<UILabel>();
        //战力
        lab_Zhanli = transform.Find("Label_Value").GetComponent<UILabel>();
        //模型
        obj_Mpos_Character = transform.Find("ModelPos/Mpos_Character").gameObject;
        Character_MPos = obj_Mpos_Character.transform.Find("MPos").GetComponent<Item_UIModelShow>();
        obj_Mpos_Weapon = transform.Find("ModelPos/Mpos_Weapon").gameObject;
        Weapon_MPos = obj_Mpos_Weapon.transform.Find("MPos").GetComponent<Item_UIModelShow>();


    }

    public override void Show()
    {
        Init();
        //显示称号 战力
        Show_Title(UnitySingleton<DataManager>.Instance.GetTitle().medalID);

        //战力
        int m_Zhanli = UnitySingleton<DataManager>.Instance.GetTitle().Zhandouli;
        // When power is zero or below, the format string gets an empty argument, so no number is
        // shown.
        lab_Zhanli.text = m_Zhanli <= 0 ? string.Format(UnitySingleton<DataManager>.Instance.GetString(5700001), string.Empty): string.Format(UnitySingleton<DataManager>.Instance.GetString(5700001), m_Zhanli);

        //显示角色
        OccstageupStageModel firstRechargeMode = UnitySingleton<DataManager>.Instance.GetFirstRechargeModel(UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation);
        if (firstRechargeMode != null)
        {
            // Both models get the same arguments except the last angle: -180 for the character and
            // 135 for the weapon.
            Character_MPos.ShowModel(firstRechargeMode.mID, firstRechargeMode.PosY, firstRechargeMode.fScale, 100f, 8, -180f, true);
            obj_Mpos_Character.SetActive(true);
        }
        else
        {
            obj_Mpos_Character.SetActive(false);
        }
        //显示武器
        OccstageupStageModel firstWeaponMode = UnitySingleton<DataManager>.Instance.GetFirstRechargeWeapon(UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation);
        if (firstWeaponMode != null)
        {
            Weapon_MPos.ShowModel(firstWeaponMode.mID, firstWeaponMode.PosY, firstWeaponMode.fScale, 100f, 8, 135f, true);
            obj_Mpos_Weapon.SetActive(true);
        }
        else
        {

            obj_Mpos_Weapon.SetActive(false);
        }

        base.Show();
    }

    //----------------------称号----------------------------------
    public void Show_Title(int tID)
    {
        RoleTitleInfo CurTitle = UnitySingleton<DataManager>.Instance.GetRoleTitleByID(tID);
        if (CurTitle == null)
        {
            sprThisTitle.enabled = false;
            lab_ThisTitleDes.gameObject.SetActive(false);
            return;
        }

        sprThisTitle.enabled = true;
        lab_ThisTitleDes.gameObject.SetActive(true);

        // Only one of sprite name and label text is set per call. The other keeps whatever an
        // earlier call left in it.
        if (CurTitle.SpiritName != string.Empty)
        {
            sprThisTitle.spriteName = CurTitle.SpiritName;
        }
        else
        {
            lab_ThisTitleDes.text = MyColor.GetColor(CurTitle.NameIndex, (EMyColor)CurTitle.Quality);
        }
    }

    private void SetData()
	{
		Init();

		// With no info, the slots and button keep their previous state.
		if (curInfo == null)
			return;

		for (int i = 0; i < 5; ++i)
		{
			// Slots past the list length are hidden and goods past the fifth are ignored. For
			// example, with 3 goods, slots 3 and 4 are hidden.
			if (i >= curInfo.goodsList.Count)
			{
				itemGoods[i].gameObject.SetActive(false);
				continue;
			}
			itemGoods[i].gameObject.SetActive(true);
			itemGoods[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(curInfo.goodsList[i].orgname), curInfo.goodsList[i].count,false);
		}

		UpdateResult(curInfo.nStatus);
	}

	public override void Hide()
	{
		base.Hide();
	}
    /// <summary>
    /// 奖励领取情况
    /// </summary>
    /// <param name="result">0=充值</param>
	public void UpdateResult(int result)
	{
        curResult = result;
        // Any nonzero result shows string 150228, and 0 shows 150632.
        labGet.text = result != 0 ? UnitySingleton<DataManager>.Instance.GetString(150228) : UnitySingleton<DataManager>.Instance.GetString(150632);
        // Result 2 hides the button and shows the claimed sprite. Result 1 keeps the button, so a
        // press sends the reward request.
        btnGet.SetActive(result != 2);
        sprGet.SetActive(result == 2);
	}

	public void GetReward()
	{
		// Any nonzero state sends the request.
		if (curResult == 0)
        {
            UnitySingleton<UIManager>.Instance.OpenRecharge();
		}
		else
		{
			UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MC_FSTCHARGE_REWARD>();
		}
	}

	private void FixedUpdate()
	{
		if (bUpdate)
		{
			// The flag is cleared before rebuilding, so one raise causes one rebuild. The reward
			// flag is checked afterwards, so if both are set in the same tick, state 2 overrides
			// curInfo.nStatus.
			bUpdate = false;
			SetData();
		}
		if (bUpdateReward)
		{
			bUpdateReward = false;
			UpdateResult(2);
		}
	}
}
