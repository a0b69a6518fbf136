/*
 * Tutorial version of a mission list item: Start sends the press to the TutorialMissionMenu in the
 * scene, and bonus-monster setup is turned off.
 */
using UnityEngine;

public class TutorialMissionListItem : MissionListItem
{
    // Use this for initialization
    void Start()
    {
        
    }

    public override void OnStartButton()
    {
        // Finds the menu on every press; if none exists, the press does nothing.
        TutorialMissionMenu missionMenu = GameObject.FindObjectOfType(typeof(TutorialMissionMenu)) as TutorialMissionMenu;
        if (missionMenu != null)
        {
            missionMenu.OnMissionSelectButton();
        }
    }

    protected override void SetBonusMonster()
    {
        // チュートリアルだから○度ダンジョンは無いことにします。(´；ω；｀)ウッ
    }
}
