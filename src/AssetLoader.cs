using System.Collections;
using UnityEngine;

/// <summary>
/// Loads assets over frames, for StartCoroutine. Art is not drawn in this client, so a texture is
/// the Texture named after the asset.
/// </summary>
public class AssetLoader
{
    public IEnumerator LoadTexture(string name, LoadAssetCallback done)
    {
        yield return null;
        Texture texture = new Texture();
        texture.name = name;
        done(new AssetBundleLoadAssetOperation(texture));
    }
}
