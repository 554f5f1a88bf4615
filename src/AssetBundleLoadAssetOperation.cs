using UnityEngine;

/// <summary>
/// A finished asset load, handed to the load callback.
/// </summary>
public class AssetBundleLoadAssetOperation
{
    private Object asset;

    public AssetBundleLoadAssetOperation(Object asset)
    {
        this.asset = asset;
    }

    public T GetAsset<T>() where T : Object
    {
        return asset as T;
    }
}
