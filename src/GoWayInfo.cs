/// <summary>
/// A way to get something: the window (SpecialType) and its tab (SpecialType2) it leads to.
/// </summary>
public class GoWayInfo
{
    public int SpecialType;
    public int SpecialType2;
}
