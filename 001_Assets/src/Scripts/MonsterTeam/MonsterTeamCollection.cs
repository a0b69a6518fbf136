/*
 * Saves and loads the player's monster team setups as a UTF-8 text file without a byte order mark,
 * one line per team, overwriting any existing file on save. Each line holds a team's member ids
 * followed by its leader id, all comma-separated. Load rejects the whole file unless every line
 * has six fields and the line count equals MonsterTeamUtility.MAX_TEAM_NUM. Both directions
 * swallow I/O and parse exceptions: Save then stops writing, and Load returns null.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class MonsterTeamCollection
{
	/// <summary>
	/// Keyed by team index; A is the leader id and B the member id list. Load assigns keys 0, 1, 2
	/// and so on in line order, so keys are never written to the file themselves.
	/// </summary>
	public Dictionary<int, GenericPair<long, List<long>>> Data = new Dictionary<int, GenericPair<long, List<long>>>();

    /// <summary>
    /// 指定パスへ出力
    /// </summary>
    public void Save(string path)
    {
        try
        {
            using (StreamWriter sw = new StreamWriter(path, false, new UTF8Encoding(false)))
            {
                foreach (int key in this.Data.Keys)
                {
                    List<long> lList = this.Data[key].B;

                    // リスト
                    string line = string.Join(",", lList.ConvertAll(delegate(long input)
                        {
                            return input.ToString();
                        }).ToArray());
                    // リーダーキャラ
                    line = line + "," + this.Data[key].A.ToString();

                    sw.WriteLine(line);
                }
                sw.Close();
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// 指定パスから取得
    /// </summary>
    public static MonsterTeamCollection Load(string path)
    {
        try
        {
            MonsterTeamCollection coll = new MonsterTeamCollection();
            int number = 0;

            using (StreamReader sr = new StreamReader(path, new UTF8Encoding(false)))
            {
                while (sr.Peek() >= 0)
                {
                    string line = sr.ReadLine();
                    string[] param = line.Split(',');
                    if (param.Length != 6)
                    {
                        Debug.LogError("invalid team collection");
                        return null;
                    }
                    // リスト
                    List<long> lList = new List<long>();
                    for (int i = 0; i < 5; i++)
                    {
                        lList.Add(long.Parse(param[i]));
                    }
                    // リーダーキャラ
                    long leader = long.Parse(param[5]);
                    coll.Data.Add(number++, new GenericPair<long, List<long>>(leader, lList));
                }
                sr.Close();
            }
            if (MonsterTeamUtility.MAX_TEAM_NUM != coll.Data.Count)
            {
                Debug.LogError("invalid team collection number!");
                return null;
            }
            return coll;
        }
        catch(Exception)
        {
        }

        return null;
    }
}
