using UnityEngine;

/// <summary>
/// The main player and the player being looked at (CheckPlayer), filled from MSGS2C_PLAYER_INFO.
/// </summary>
public class PlayerManager : UnitySingleton<PlayerManager>
{
    public Player MainPlayer;

    public Player CheckPlayer;

    // The last info of another player, to make CheckPlayer again if its object is gone.
    private MSGS2C_PLAYER_INFO checkInfo;

    /// <summary>
    /// The network handler's entry: the info of mainRoleId fills MainPlayer, with the money and
    /// the server clock it carries; any other id fills CheckPlayer.
    /// </summary>
    public void OnPlayerInfo(MSGS2C_PLAYER_INFO msg, uint mainRoleId)
    {
        if (msg.playerid == mainRoleId)
        {
            if (MainPlayer == null)
            {
                MainPlayer = new GameObject("MainPlayer").AddComponent<Player>();
            }
            MainPlayer.SetData(msg);
            GameCurrency.Gold = msg.gold;
            GameCurrency.Gem = msg.gem;
            GameCurrency.Coupons = msg.coupons;
            Global.ServerTimeForSecond = msg.servertime;
        }
        else
        {
            checkInfo = msg;
            if (CheckPlayer != null)
            {
                CheckPlayer.SetData(msg);
            }
            else
            {
                TryGetCheckPlayer();
            }
        }
    }

    /// <summary>
    /// Makes CheckPlayer from the last info of another player when it has none (or its object is
    /// gone). Its object stays inactive: it holds data, and a clone of it is what a window shows.
    /// </summary>
    public void TryGetCheckPlayer()
    {
        if (CheckPlayer != null || checkInfo == null)
        {
            return;
        }
        GameObject go = new GameObject("CheckPlayer");
        CheckPlayer = go.AddComponent<Player>();
        CheckPlayer.SetData(checkInfo);
        go.SetActive(false);
    }

    /// <summary>
    /// A copy of src's object (model and data) named after the id and turned angle degrees about Y.
    /// Instantiate copies only plain fields, so the clone is given src's worn equipment.
    /// </summary>
    public Player CreatePlayerClone(uint id, Player src, RoleState state, ModelSpecialType type, int angle, bool b1, bool b2)
    {
        GameObject go = (GameObject)Instantiate(src.gameObject);
        go.name = "Player_" + id;
        go.transform.localRotation = Quaternion.Euler(new Vector3(0, angle, 0));
        Player clone = go.GetComponent<Player>();
        clone.equipList = src.equipList;
        return clone;
    }
}
