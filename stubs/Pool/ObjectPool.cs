// Small working replacement for the object-pool extensions the scripts call: Spawn reuses a
// recycled instance of a prefab or makes a new one; Recycle takes an instance out of play.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
    static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>(ReferenceEqualityComparer.Instance);
    static readonly Dictionary<GameObject, List<GameObject>> recycled = new Dictionary<GameObject, List<GameObject>>(ReferenceEqualityComparer.Instance);

    /// <summary>Returns an active instance of the prefab at that position.</summary>
    public static GameObject Spawn(this GameObject prefab, Vector3 position)
    {
        if (recycled.TryGetValue(prefab, out var list))
        {
            list.RemoveAll(instance => instance == null);
            if (list.Count > 0)
            {
                var reused = list[0];
                list.RemoveAt(0);
                reused.transform.position = position;
                reused.SetActive(true);
                return reused;
            }
        }
        var made = Object.Instantiate(prefab, position, Quaternion.identity);
        made.SetActive(true);
        prefabOf[made] = prefab;
        return made;
    }

    /// <summary>Keeps the instance, and its parent, until the next Spawn of its prefab; an object no Spawn made is destroyed.</summary>
    public static void Recycle(this GameObject instance)
    {
        if (!prefabOf.TryGetValue(instance, out var prefab))
        {
            Object.Destroy(instance);
            return;
        }
        instance.SetActive(false);
        if (!recycled.TryGetValue(prefab, out var list)) recycled[prefab] = list = new List<GameObject>();
        if (!list.Contains(instance)) list.Add(instance);
    }

    public static void Recycle(this Component component) => component.gameObject.Recycle();
}
