/*
 * Static helpers for asset bundles: grouping asset paths by package, parsing the package list
 * text, and clearing cached engine and local data.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class AssetBundleUtility : MonoBehaviour
{
    public static Dictionary<string, GenericPair<int, List<string>>> GetPackageDictionary (AssetLoader loader, List<string> relativeAssetPath)
    {
        Dictionary<string, GenericPair<int, List<string>>> dictionary = new Dictionary<string, GenericPair<int, List<string>>>();

        // Groups paths by the package name the loader reports and keeps their input order. For
        // example, paths a and b that are both in package P give P -> (0, [a, b]). Every entry
        // gets revision 0.
        foreach (string path in relativeAssetPath)
        {
            string packageName = loader.GetPackageName(path);

            if (dictionary.ContainsKey(packageName))
            {
                dictionary[packageName].B.Add(path);
            }
            else
            {
                int revision = 0;
                dictionary[packageName] = new GenericPair<int, List<string>>(revision, new List<string>());
                dictionary[packageName].B.Add(path);
            }
        }

        return dictionary;
    }

    public static Dictionary<string, GenericPair<string, int>> ReadAssetPackages (string text)
    {
        Dictionary<string, GenericPair<string, int>> dictionary = new Dictionary<string, GenericPair<string, int>>();
        char[] separators = {',', '\n'};
        // Each record is four fields: package, file name, size, and a fourth field that is
        // skipped. Integer division drops leftover tokens, so "p,f,10,x\n" splits into five tokens
        // and yields one record. A carriage return at a line end falls into the skipped field.
        string[] token = text.Split (separators);
        int elementCount = 4;
        int length = token.Length / elementCount;

        for (int i = 0; i < length; ++i)
        {
            int index = (i * elementCount);
            string sPackageName  = token[index++];
            string sFileName     = token[index++];
            int sFileSize     = int.Parse (token[index++]);
            index++;
            // Dictionary.Add throws on a repeated package name, and int.Parse throws on a
            // non-numeric size.
            dictionary.Add (sPackageName, new GenericPair<string, int> (sFileName, sFileSize));
        }
        return dictionary;
    }

    public static bool CleanCache()
    {
        // The result reflects only the engine cache clear. A failure there is logged, and the file
        // deletion below still runs.
        bool result = true;
        // システムのキャッシュクリア
        if (!Caching.CleanCache())
        {
            Debug.LogError ("clean cache failure");
            result = false;
        }

        // Files are collected from both folders first and deleted afterwards. An exception from
        // File.Delete is not caught and stops the remaining deletions.
        List<string> deleteTargetFileNameList = new List<string> ();

        // 処理対象ファイルを検索 ShareData
        if (Directory.Exists(FilePathUtility.persistentDataPath))
        {
            deleteTargetFileNameList.AddRange (Directory.GetFiles (FilePathUtility.persistentDataPath, "*.acb"));
            deleteTargetFileNameList.AddRange (Directory.GetFiles (FilePathUtility.persistentDataPath, "*.awb"));
        }

        // 処理対象ファイルを検索 LocalData
        if (Directory.Exists (FilePathUtility.cacheDataPath))
        {
            deleteTargetFileNameList.AddRange (Directory.GetFiles (FilePathUtility.cacheDataPath, "*.acb"));
            deleteTargetFileNameList.AddRange (Directory.GetFiles (FilePathUtility.cacheDataPath, "*.awb"));
            deleteTargetFileNameList.AddRange (Directory.GetFiles (FilePathUtility.cacheDataPath, "*.jpg"));
        }

        // ファイルを破棄
        foreach (string deleteTargetFileName in deleteTargetFileNameList)
        {
            // ファイルを削除
            System.IO.File.Delete (deleteTargetFileName);
        }
        return result;
    }
}
