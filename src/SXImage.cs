using UnityEngine;

// A picture drawn from a texture; textures no picture holds any more are unloaded on demand.
public class SXImage : MonoBehaviour
{
    public static void UnloadUnusedTexture2D()
    {
        Resources.UnloadUnusedAssets();
    }
}
