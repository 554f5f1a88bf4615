namespace GameEvent
{
    /// <summary>
    /// Battle info bar shown in a room. The HUD closes it with Hide when the player leaves the room.
    /// </summary>
    public class UIBattle_TInfo : UIWindow
    {
    }
}
