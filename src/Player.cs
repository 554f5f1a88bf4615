using System.Collections.Generic;
using Cross;
using UnityEngine;

/// <summary>
/// A player (the main player or one being looked at), filled from MSGS2C_PLAYER_INFO. Its data is
/// kept in public fields, so a model clone made with Instantiate carries the plain ones too.
/// </summary>
public class Player : MonoBehaviour
{
    public uint ID;
    public string DisName;
    public uint byLevel;
    public byte byOccupation;
    public int OccStage;
    public int m_Vip;
    public long PowerValue;
    // Name of the player's guild (trade league); empty when none.
    public string TradeName;
    // Military rank.
    public int KnightID;
    public uint ShowTitleID;
    public uint SurplusPropPoint;
    public int[] HotKey = new int[MAX_HOTKEY];
    public PetShowData petShowData = new PetShowData();
    public List<Goods> equipList = new List<Goods>();
    public List<Goods> bagList = new List<Goods>();
    public List<FightPropInfo> fightPropList = new List<FightPropInfo>();
    public List<IntDataInfo> intDataList = new List<IntDataInfo>();
    public List<PetData> petList = new List<PetData>();
    public List<PetEquipSever> petEquipList = new List<PetEquipSever>();
    public bool bBanMove;
    public bool bBanSkill;

    public const int MAX_HOTKEY = 12;

    public void SetData(MSGS2C_PLAYER_INFO msg)
    {
        ID = msg.playerid;
        DisName = msg.rolename;
        byLevel = msg.level;
        byOccupation = msg.occupation;
        OccStage = msg.occstage;
        m_Vip = msg.vip;
        PowerValue = msg.power;
        TradeName = msg.tradename;
        KnightID = msg.knightid;
        ShowTitleID = msg.titleid;
        SurplusPropPoint = msg.proppoint;
        HotKey = new int[MAX_HOTKEY];
        for (int i = 0; i < msg.hotkey.Count && i < MAX_HOTKEY; i++)
        {
            HotKey[i] = msg.hotkey[i];
        }
        petShowData = new PetShowData();
        petShowData.PetID = msg.showpetid;
        equipList = msg.equips;
        bagList = msg.bag;
        SetGoodsInfo(equipList);
        SetGoodsInfo(bagList);
        fightPropList = msg.fightprop;
        intDataList = msg.intdata;
        petList = msg.pets;
        petEquipList = msg.petequips;
    }

    /// <summary>
    /// Name, icon and quality of each item, from the goods table.
    /// </summary>
    void SetGoodsInfo(List<Goods> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            Goods info = UnitySingleton<GoodsManager>.Instance.GetGoods(list[i].index);
            if (info != null)
            {
                list[i].name = info.name;
                list[i].iconName = info.iconName;
                list[i].quality = info.quality;
            }
        }
    }

    public Goods GetEquipment(EQUIP_POS pos)
    {
        for (int i = 0; i < equipList.Count; i++)
        {
            if (equipList[i].pos == (int)pos)
            {
                return equipList[i];
            }
        }
        return null;
    }

    public bool HaveEquipByPos(EQUIP_POS pos)
    {
        return GetEquipment(pos) != null;
    }

    /// <summary>
    /// How many of the goods the player holds in the bag.
    /// </summary>
    public int GetSameGoodsNum(int goodsId)
    {
        int num = 0;
        for (int i = 0; i < bagList.Count; i++)
        {
            if (bagList[i].index == goodsId)
            {
                num += bagList[i].count;
            }
        }
        return num;
    }

    /// <summary>
    /// The named int variable, 0 when the server never set it.
    /// </summary>
    public int GetIntData(string key)
    {
        for (int i = 0; i < intDataList.Count; i++)
        {
            if (intDataList[i].key == key)
            {
                return intDataList[i].value;
            }
        }
        return 0;
    }

    public void SetIntData(string key, int value)
    {
        for (int i = 0; i < intDataList.Count; i++)
        {
            if (intDataList[i].key == key)
            {
                intDataList[i].value = value;
                return;
            }
        }
        IntDataInfo info = new IntDataInfo();
        info.key = key;
        info.value = value;
        intDataList.Add(info);
    }

    public long GetPlayerFightProperty(uint id)
    {
        for (int i = 0; i < fightPropList.Count; i++)
        {
            if (fightPropList[i].id == id)
            {
                return fightPropList[i].value;
            }
        }
        return 0;
    }

    public float GetPlayerFightPropertyF(uint id)
    {
        return (float)GetPlayerFightProperty(id);
    }

    public PetData GetPetData(int petId)
    {
        for (int i = 0; i < petList.Count; i++)
        {
            if (petList[i].ID == petId)
            {
                return petList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// The equipment the pet wears.
    /// </summary>
    public List<PetEquipSever> GetPetEquip(int petId)
    {
        List<PetEquipSever> list = new List<PetEquipSever>();
        for (int i = 0; i < petEquipList.Count; i++)
        {
            if (petEquipList[i].PetID == petId)
            {
                list.Add(petEquipList[i]);
            }
        }
        return list;
    }

    /// <summary>
    /// Locks movement, e.g. during the arena's round countdown.
    /// </summary>
    public void SetBanMove()
    {
        bBanMove = true;
    }

    public void SetBanSkill()
    {
        bBanSkill = true;
    }
}
