namespace GameEvent
{
    /// <summary>
    /// The localization code of this build.
    /// </summary>
    public class AppLocalization
    {
        public static string Localization = "0";
    }
}
