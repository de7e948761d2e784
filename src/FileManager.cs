using UnityEngine;

/// <summary>
/// Loads the game's assets.
/// </summary>
public static class FileManager
{
    /// <summary>
    /// The battle item prefab of an item's fileName (item data), from Resources under BattleItem/.
    /// </summary>
    public static GameObject loadBattleItemFroemAB(string fileName)
    {
        GameObject prefab = Resources.Load<GameObject>("BattleItem/" + fileName);
        if (prefab == null)
        {
            Debug.LogError("No battle item prefab: " + fileName);
        }
        return prefab;
    }
}
