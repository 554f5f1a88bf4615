/// <summary>
/// NGUI colour codes by EMyColor, and text wrapped in them.
/// </summary>
public class MyColor
{
    /// <summary>
    /// The colour code (RRGGBB); white for a colour without one.
    /// </summary>
    public static string GetColor(EMyColor color)
    {
        switch (color)
        {
            case EMyColor.Green:
                return "00ff00";
            case EMyColor.YELLOW:
                return "ffff00";
            case EMyColor.Red:
                return "ff0000";
            default:
                return "ffffff";
        }
    }

    /// <summary>
    /// The string of nameIndex in the colour.
    /// </summary>
    public static string GetColor(int nameIndex, EMyColor color)
    {
        return GetColor(UnitySingleton<DataManager>.Instance.GetString(nameIndex), color);
    }

    public static string GetColor(string text, EMyColor color)
    {
        return Helper.SetColor(text, GetColor(color));
    }
}
