/*
 * Pairs a spawn weight and the first stage it may appear on with a platform prefab loaded from
 * Resources by name.
 */
using UnityEngine;

public class PlatformsProperies {

    public int chanceToSpawn;
    public GameObject platform;

    public int indexAppear;

    public PlatformsProperies(string name, int chance, int index)
    {
        chanceToSpawn = chance;
        // Resources.Load returns null for a missing prefab, and Choose can then return null.
        platform = Resources.Load<GameObject>("Prefabs/Jump/" + name);
        indexAppear = index;
    }
}
