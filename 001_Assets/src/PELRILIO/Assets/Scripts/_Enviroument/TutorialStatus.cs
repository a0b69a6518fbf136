/*
 * Holds the tutorial's progress and choices. Gold coins, the partner and gacha monster ids, and
 * the player name are stored in PlayerPrefs under fixed keys. Step, PresentMonsterId and
 * TutorialPlaying live only in memory.
 */
using UnityEngine;

[System.Serializable]
public class TutorialStatus {

    public int PresentMonsterId { set; get; }
    public int Step { set; get; }
    public int GoldCoin { set; get; }
    public int PartnerMonsterId { set; get; }
    public int GachaMonsterId { set; get; }
    public string PlayerName { set; get; }
    public bool TutorialPlaying { set; get; }

    private const string key_gc = "tutorialGoldCoin";
    private const string key_pm = "tutorialPartnerMonsterId";
    private const string key_gm = "tutorialGachaMonsterId";
    private const string key_pl = "tutorialPlayerName";

    public bool IsComplete { get { return (Step >= 12); } }

    /// <summary>
    /// Writes the values without calling PlayerPrefs.Save, so they are flushed only by a later Save
    /// or by the engine itself.
    /// </summary>
    public void SetToPlayerPrefs()
    {
        PlayerPrefs.SetInt(key_gc, GoldCoin);
        PlayerPrefs.SetInt(key_pm, PartnerMonsterId);
        PlayerPrefs.SetInt(key_gm, GachaMonsterId);
        PlayerPrefs.SetString(key_pl, PlayerName);
    }

    public void Save()
    {
        PlayerPrefs.SetInt(key_gc, GoldCoin);
        PlayerPrefs.SetInt(key_pm, PartnerMonsterId);
        PlayerPrefs.SetInt(key_gm, GachaMonsterId);
        PlayerPrefs.SetString(key_pl, PlayerName);
        PlayerPrefs.Save();
        Log();
    }
    public void Load()
    {
        // Missing keys give 0 and the name "release". TutorialPlaying is reset to false on every
        // load.
        GoldCoin = PlayerPrefs.GetInt(key_gc, 0);
        PartnerMonsterId = PlayerPrefs.GetInt(key_pm, 0);
        GachaMonsterId = PlayerPrefs.GetInt(key_gm, 0);
        PlayerName = PlayerPrefs.GetString(key_pl, "release");
        TutorialPlaying = false;
        Log();
    }

    public void DeleteAll()
    {
        PlayerPrefs.DeleteKey(key_gc);
        PlayerPrefs.DeleteKey(key_pm);
        PlayerPrefs.DeleteKey(key_gm);
        PlayerPrefs.DeleteKey(key_pl);
        PlayerPrefs.Save();
        // Only the stored keys are removed. The in-memory values other than Step keep their
        // current contents.
        Step = 0;
    }

    private void Log()
    {
    }
}
