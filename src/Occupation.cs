/// <summary>
/// Occupation data, from Config/OccupationInfo.xml.
/// </summary>
public class Occupation
{
    /// <summary>
    /// The portrait texture name; empty for an unknown occupation.
    /// </summary>
    public static string GetOccTexture(byte occ)
    {
        OccupationInfo info = UnitySingleton<DataManager>.Instance.GetOccupationInfo(occ);
        return info != null ? info.Texture : string.Empty;
    }

    /// <summary>
    /// 1 physical, 2 magic; 0 for an unknown occupation.
    /// </summary>
    public static int GetOccupationType(byte occ)
    {
        OccupationInfo info = UnitySingleton<DataManager>.Instance.GetOccupationInfo(occ);
        return info != null ? info.Type : 0;
    }
}
