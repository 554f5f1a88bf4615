/*
 * Gives out one cached Pool per asset name through a callback that runs before TryGetPoolObject
 * returns; BackPool hands an object back to its name's pool.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One pool per asset name. Assets load from Resources/&lt;AssetType&gt;/&lt;name&gt;.
/// </summary>
public class PoolManager : UnitySingleton<PoolManager>
{
    private Dictionary<string, Pool> pools = new Dictionary<string, Pool>();

    public void TryGetPoolObject(string name, AssetType type, PoolLoadCallback done)
    {
        if (string.IsNullOrEmpty(name))
        {
            done(null);
            return;
        }
        Pool pool;
        // Keyed by name alone, so a later request with another AssetType gets the first pool.
        if (!pools.TryGetValue(name, out pool))
        {
            pool = new Pool(name, Resources.Load(type + "/" + name) as GameObject);
            pools[name] = pool;
        }
        done(pool);
    }

    public void BackPool(string name, GameObject go)
    {
        pools[name].BackObject(go);
    }
}
