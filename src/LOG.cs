/// <summary>
/// Log switches.
/// </summary>
public class LOG
{
    public static bool LogError = true;
}
