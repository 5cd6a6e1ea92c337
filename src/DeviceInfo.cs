using System.IO;
using UnityEngine;

// The game's documents folder on the device, under the data folder.
public class DeviceInfo
{
    public static void setRuntimeWorkingSpace()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
    }

    public static string getDocumentPath(string fileName)
    {
        return Path.Combine(Application.persistentDataPath, fileName);
    }
}
