using UnityEngine;

namespace Cross
{
    /// <summary>
    /// One goods slot of the charm window: the goods' icon, how many the player holds, and a mark
    /// when it is the selected goods.
    /// </summary>
    public class Item_CharmValue : MonoBehaviour
    {
        private int goodsID;
        private int type;
        private UISprite sprIcon;
        private UILabel labNum;
        private GameObject objCheck;

        private bool bInit = false;

        private void Init()
        {
            if (bInit)
                return;
            bInit = true;
            sprIcon = transform.FindChild("Sprite_Icon").GetComponent<UISprite>();
            labNum = transform.FindChild("Label_Num").GetComponent<UILabel>();
            objCheck = transform.FindChild("Sprite_Check").gameObject;
        }

        /// <summary>
        /// type is the window side (1 eggs, 2 flowers); the slot looks the same on both.
        /// </summary>
        public void Show(CharmGoodsInfo goods, int type)
        {
            Init();
            goodsID = goods.GoodsID;
            this.type = type;
            Goods info = UnitySingleton<GoodsManager>.Instance.GetGoods(goodsID);
            sprIcon.spriteName = info == null ? string.Empty : info.iconName;
            labNum.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(goodsID).ToString();
            gameObject.SetActive(true);
        }

        public void CheckMe(int goodsId)
        {
            Init();
            objCheck.SetActive(goodsId != 0 && goodsId == goodsID);
        }

        /// <summary>
        /// Selects this slot's goods for its side; the window re-marks that side's slots.
        /// </summary>
        public void OnClick()
        {
            if (type == 1)
            {
                UICharmValue.NowBadUpGoodsID = goodsID;
                UICharmValue.bBadCheck = true;
            }
            else
            {
                UICharmValue.NowGoodUpGoodsID = goodsID;
                UICharmValue.bGoodCheck = true;
            }
        }
    }
}
