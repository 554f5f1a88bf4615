namespace Cross
{
    /// <summary>
    /// Equipment slots, 1-based: slot n of the info window shows position n.
    /// </summary>
    public enum EQUIP_POS
    {
        EPOS_WEAPON = 1,
        EPOS_HELMET = 2,
        EPOS_ARMOR = 3,
        EPOS_BELT = 4,
        EPOS_GLOVES = 5,
        EPOS_PANTS = 6,
        EPOS_SHOES = 7,
        EPOS_NECKLACE = 8,
        EPOS_RING1 = 9,
        EPOS_RING2 = 10,
        EPOS_BRACELET1 = 11,
        EPOS_BRACELET2 = 12,
        EPOS_AMULET = 13,
    }
}
