using System.Collections.Generic;

/// <summary>
/// Occupation data, from Config/OccupationInfo.xml.
/// </summary>
public class Occupation
{
    private static Dictionary<int, OccupationInfo> occDict;

    private static OccupationInfo GetInfo(byte occ)
    {
        if (occDict == null)
        {
            occDict = new Dictionary<int, OccupationInfo>();
            foreach (OccupationInfo row in DataManager.LoadTable<OccupationInfo>())
            {
                occDict[row.ID] = row;
            }
        }
        OccupationInfo info;
        occDict.TryGetValue(occ, out info);
        return info;
    }

    /// <summary>
    /// The portrait texture name; empty for an unknown occupation.
    /// </summary>
    public static string GetOccTexture(byte occ)
    {
        OccupationInfo info = GetInfo(occ);
        return info != null ? info.Texture : string.Empty;
    }

    /// <summary>
    /// 1 physical, 2 magic; 0 for an unknown occupation.
    /// </summary>
    public static int GetOccupationType(byte occ)
    {
        OccupationInfo info = GetInfo(occ);
        return info != null ? info.Type : 0;
    }
}
