/// <summary>
/// Called when an asset load has finished.
/// </summary>
public delegate void LoadAssetCallback(AssetBundleLoadAssetOperation operation);
