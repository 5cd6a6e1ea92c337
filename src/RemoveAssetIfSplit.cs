using UnityEngine;

// Kept across scenes: releases what a scene leaves loaded when the game leaves it.
public class RemoveAssetIfSplit : MonoBehaviour
{
    private static RemoveAssetIfSplit instance;

    public static RemoveAssetIfSplit rmSplit
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("RemoveAssetIfSplit");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<RemoveAssetIfSplit>();
            }
            return instance;
        }
    }

    public void releaseMemory(string sceneName)
    {
        Debug.Log("release memory of " + sceneName);
        Resources.UnloadUnusedAssets();
    }
}
