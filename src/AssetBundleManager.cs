/// <summary>
/// Loads art assets.
/// </summary>
public class AssetBundleManager
{
    public static AssetLoader loader = new AssetLoader();
}
