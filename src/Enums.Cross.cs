namespace Cross
{
    /// <summary>
    /// Equipment slots, 1-based: slot n of the info window shows position n (1 to 13).
    /// </summary>
    public enum EQUIP_POS
    {
        EPOS_WEAPON = 1,
    }
}
