/*
 * Keeps the favourite monster ids in Observer.Instance.MonsterFavorite and persists them as a
 * UTF-8 text file, one id per line, under the persistent data path. Load must run before Add,
 * Remove or Contains, which use the in-memory collection. Add and Remove mark the collection
 * dirty, and Save writes only when it is dirty, first dropping ids of monsters the player no
 * longer owns.
 */
using System;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using System.Collections.Generic;
using System.IO;
using System.Text;

using UnityEngine;

/// <summary>
/// モンスターのお気に入りを表す構造体
/// </summary>
public class MonsterFavoriteCollection
{
    public List<long> Data = new List<long>();

    public void Save(String path)
    {
        try
        {
            // Overwrites the file without a byte order mark; any exception is swallowed, so the
            // caller never learns that a save failed.
            using (StreamWriter sw = new StreamWriter(path, false, new UTF8Encoding(false)))
            {
                foreach (var uid in Data)
                {
                    sw.WriteLine(uid.ToString());
                }
                sw.Close();
            }
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Returns null instead of throwing when the file is missing or any line fails to parse as a
    /// long, so one bad line discards the whole list.
    /// </summary>
    public static MonsterFavoriteCollection Load(String path)
    {
        try
        {
            MonsterFavoriteCollection mf = new MonsterFavoriteCollection();
            using (StreamReader sr = new StreamReader(path, new UTF8Encoding(false)))
            {
                while (sr.Peek() >= 0)
                {
                    long uid = long.Parse(sr.ReadLine());
                    mf.Data.Add(uid);
                }
                sr.Close();
            }
            return mf;
        }
        catch (System.Exception)
        {
        }

        return null;
    }
}

/// <summary>
/// お気に入り機能に関するユーティリティクラス（暫定）
/// </summary>
public class MonsterFavoriteUtility
{
    static bool isDirty = false;
    static String saveFilePath
    {
        get
        {
            return Path.Combine(FilePathUtility.persistentDataPath, "MonsterFavorites.txt");
        }
    }

    /// <summary>
    /// お気に入り情報をロードするAPＩ。
    /// </summary>
    public static void Load()
    {
        Observer.Instance.MonsterFavorite = MonsterFavoriteCollection.Load(saveFilePath);
        if (Observer.Instance.MonsterFavorite == null)
        {
            Observer.Instance.MonsterFavorite = new MonsterFavoriteCollection();
        }

        // Loading resets the dirty flag, so a Save right after Load writes nothing.
        isDirty = false;
    }

    /// <summary>
    /// お気に入り情報をセーブするＡＰＩ
    /// </summary>
    public static void Save()
    {
        if (isDirty)
        {
            // 存在しないモンスターの情報を削除     
            List<long> removeList = new List<long>();
            var monsters = PlayerDataUtility.PlayerData.PlayerMyMonster.MyMonsterInfoList;
            var favCollection = Observer.Instance.MonsterFavorite.Data;

            foreach (var fav in favCollection)
            {
                if (!monsters.ContainsKey(fav))
                {
                    removeList.Add(fav);
                }
            }

            // Ids absent from the owned monster list are pruned; for example, favourites 5 and 9
            // with only monster 5 owned leave a file holding just 5.
            Observer.Instance.MonsterFavorite.Data.RemoveAll(obj => removeList.Contains(obj));
            Observer.Instance.MonsterFavorite.Save(saveFilePath);
            isDirty = false;
        }
    }

    /// <summary>
    /// お気に入りを追加するＡＰＩ
    /// </summary>
    public static void Add(long uid)
    {
        // Adding an id already present, or removing one that is absent, leaves the dirty flag
        // unchanged.
        if (!Observer.Instance.MonsterFavorite.Data.Contains(uid))
        {
            Observer.Instance.MonsterFavorite.Data.Add(uid);
            isDirty = true;
        }
    }

    /// <summary>
    /// お気に入りを削除するＡＰＩ
    /// </summary>
    public static void Remove(long uid)
    {
        if (Observer.Instance.MonsterFavorite.Data.Contains(uid))
        {
            Observer.Instance.MonsterFavorite.Data.Remove(uid);
            isDirty = true;
        }
    }

    /// <summary>
    /// お気に入りを全て削除するＡＰＩ
    /// </summary>
    public static void Delete()
    {
        // Deletes only the file; the in-memory favourites stay until the next Load, which then
        // starts empty.
        File.Delete(saveFilePath);
    }

    /// <summary>
    /// お気に入りに入っているかどうか調査する
    /// </summary>
    public static bool Contains(long uid)
    {
        return Observer.Instance.MonsterFavorite.Data.Contains(uid);
    }
}
