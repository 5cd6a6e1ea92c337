using System;

/// <summary>
/// One banner: image URL, jump type and jump target. error is set when the downloaded image is the
/// known-failed one.
/// </summary>
public class BulletinInfoItem
{
    public string picAddr;
    public EBulletinJumpType type;
    public string address;

    public bool error;

    private static string LocalHead = "file://";
    public static bool IsLocal(string url)
    {
        return !string.IsNullOrEmpty(url) 
            && url.StartsWith(LocalHead);
    }

    /// <summary>
    /// Only the URL's file name is kept, so two URLs with the same file name share one cached file.
    /// </summary>
    public static string LocalPath(string url)
    {
        if (!string.IsNullOrEmpty(url))
        {
            return DeviceInfo.getDocumentPath(GameUtils.getFileName(url));
        }
        return null;
    }

    public static string ToLocalUrl(string url)
    {
        return LocalHead + LocalPath(url);
    }
}
