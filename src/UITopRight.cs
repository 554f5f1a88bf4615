using UnityEngine;

namespace GameEvent
{
    /// <summary>
    /// Top-right button bar of the HUD: which set of buttons the current scene shows.
    /// </summary>
    public class UITopRight : MonoBehaviour
    {
        /// <summary>
        /// Copies, rooms and cross-server scenes (the arena too) show the room list; everywhere else
        /// shows the function buttons.
        /// </summary>
        public static TopRightBtnType GetBtnType()
        {
            switch (SceneManager.CurServerSceneType)
            {
                case ServerSceneType.REGIONAI_TYPE_MSERVERARENA:
                case ServerSceneType.REGIONAI_TYPE_NORMALCOPY:
                case ServerSceneType.REGIONAI_TYPE_THOUSANDTOWERS:
                case ServerSceneType.REGIONAI_TYPE_LEADERWAR:
                case ServerSceneType.REGIONAI_TYPE_FVE:
                case ServerSceneType.REGIONAI_TYPE_DEVILLACEY:
                case ServerSceneType.REGIONAI_TYPE_CRYSTALMARK:
                case ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER:
                case ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND:
                case ServerSceneType.REGIONAI_TYPE_MSERVER_LEAGUE_WAR:
                case ServerSceneType.ROOM_USAGE_MAGICPORTAL:
                case ServerSceneType.ROOM_USAGE_LOADBALANCE:
                case ServerSceneType.ROOM_USAGE_DIMEN:
                case ServerSceneType.ROOM_USAGE_SPECIALCOPY:
                    return TopRightBtnType.Btn_Room;
            }
            return TopRightBtnType.Btn_Function;
        }
    }
}
