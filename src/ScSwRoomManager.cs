using System.Collections.Generic;

namespace GameEvent
{
    /// <summary>
    /// The NPCs of the room on map 403, by index 1..3, as the server reports them.
    /// </summary>
    public class ScSwRoomManager
    {
        public static Dictionary<int, ServerScSwNpcState> NpcStates = new Dictionary<int, ServerScSwNpcState>();

        /// <summary>
        /// Null when the server has reported no NPC at that index.
        /// </summary>
        public static ServerScSwNpcState GetNpcInfoByIndex(int id)
        {
            ServerScSwNpcState state;
            NpcStates.TryGetValue(id, out state);
            return state;
        }
    }
}
