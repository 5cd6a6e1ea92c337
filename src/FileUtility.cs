using UnityEngine;

public class FileUtility
{
    // WWW gives Unity's 8x8 error texture for bytes that are no image
    public static bool isErrorImage(Texture2D tex)
    {
        return tex.width == 8 && tex.height == 8;
    }
}
