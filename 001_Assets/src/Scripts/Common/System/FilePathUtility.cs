/*
 * Exposes Unity's temporary cache folder and persistent data folder as static properties for file
 * storage.
 */
using UnityEngine;

public sealed class FilePathUtility
{
    public static string cacheDataPath
    {
        get
        {
            return Application.temporaryCachePath;
        }
    }

    public static string persistentDataPath
    {
        get
        {
            return Application.persistentDataPath;
        }
    }
}
