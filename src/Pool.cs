using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Copies of one model. A pool without a prefab (the model has no view) gives blank objects named
/// after the model.
/// </summary>
public class Pool
{
    private string name;
    private GameObject prefab;
    private Stack<GameObject> free = new Stack<GameObject>();

    public Pool(string name, GameObject prefab)
    {
        this.name = name;
        this.prefab = prefab;
    }

    public object GetObject()
    {
        while (free.Count > 0)
        {
            GameObject go = free.Pop();
            if (go != null)
            {
                return go;
            }
        }
        if (prefab != null)
        {
            GameObject copy = (GameObject)Object.Instantiate(prefab);
            copy.name = name;
            return copy;
        }
        return new GameObject(name);
    }

    public void BackObject(GameObject go)
    {
        go.SetActive(false);
        free.Push(go);
    }
}
