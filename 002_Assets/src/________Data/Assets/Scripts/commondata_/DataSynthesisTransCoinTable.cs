/*
 * Stores thirteen rows pairing a rarity with a use_coin_num in a static array built once by
 * CreateTable, and offers two lookups over it: one by array position and one by id. Both lookups
 * return null until CreateTable has run, so it must be called first.
 */
using System.Linq;
using UnityEngine;
public class DataSynthesisTransCoinRow
{
    public int id;
    public int rarity;
    public int use_coin_num;
  
    public DataSynthesisTransCoinRow(
        int id,
        int rarity,
        int use_coin_num)
    {
        this.id = id;
        this.rarity = rarity;
        this.use_coin_num = use_coin_num;
    }

}
public class DataSynthesisTransCoinTable
{
    /// <summary>
    /// An index at or past the end returns null; index 0 gives the rarity 1 row costing 2000.
    /// </summary>
    public static DataSynthesisTransCoinRow getDataByIndex(int index)
    {
        if (Data != null && index < Data.Length)
        {
            return Data[index];
        }
        return null;
    }
    public static DataSynthesisTransCoinRow getData(int id)
    {
        if (Data != null)
        {

            // Scans the rows in order for the first matching id; an unknown id gives null from
            // FirstOrDefault, so getData(13) yields the 60000 row and getData(14) null.
            var query = Data.Where(x => x.id == id);
            return query.FirstOrDefault();
        }
        return null;
    }
    public static DataSynthesisTransCoinRow[] Data { get; private set; }
    public static void CreateTable()
    {
        if (Data != null && Data.Length > 0) return;

        Data = new DataSynthesisTransCoinRow[]
        {
            new DataSynthesisTransCoinRow(1, 1, 2000),
            new DataSynthesisTransCoinRow(2, 2, 3000),
            new DataSynthesisTransCoinRow(3, 3, 4000),
            new DataSynthesisTransCoinRow(4, 4, 10000),
            new DataSynthesisTransCoinRow(5, 5, 15000),
            new DataSynthesisTransCoinRow(6, 6, 20000),
            new DataSynthesisTransCoinRow(7, 7, 25000),
            new DataSynthesisTransCoinRow(8, 8, 30000),
            new DataSynthesisTransCoinRow(9, 9, 35000),
            new DataSynthesisTransCoinRow(10, 10, 40000),
            new DataSynthesisTransCoinRow(11, 11, 45000),
            new DataSynthesisTransCoinRow(12, 12, 50000),
            new DataSynthesisTransCoinRow(13, 13, 60000),
        };
    }
}
