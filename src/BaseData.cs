namespace GameEvent
{
    /// <summary>
    /// Build data of this client. SDKPlatform names the platform SDK it was built for (0: none).
    /// </summary>
    public class BaseData
    {
        public static int SDKPlatform = 0;
    }
}
