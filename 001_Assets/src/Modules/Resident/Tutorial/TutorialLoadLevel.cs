/*
 * Resumes the tutorial at a saved step number. Battle steps prepare the current mission data and
 * load MissionMain. Menu steps load TutorialMissionMenu or TutorialPartnerSelectMenu. Step 12 and
 * any unlisted value end the tutorial and load Home. TutorialPlaying is set true first and cleared
 * only on the Home branches, so every other step keeps the tutorial flag raised.
 */
using UnityEngine;

public class TutorialLoadLevel
{
    public static void Continue(int step)
    {
        // Set before the switch so all listed steps start with the tutorial flag on.
        Observer.TutorialStatus.TutorialPlaying = true;

        switch (step)
        {
            case 1:
                // Example: step 1 calls ContinueMission(0, 1, 2), so MissionList[0] is set up with
                // TeacherTeam and the stored step becomes 2, the same step that case 2 stores.
                ContinueMission(0, 1, 2); break;
            case 2:
                ContinueMission(0, 2, 2); break;
            case 3:
                SceneLoader.Instance.RequestLoadLevel("TutorialMissionMenu", true, 1); break;
            case 4:
                // Step 4 sets up mission 1 with TeacherTeam and keeps step 4.
                ContinueMission(1, 0, 4); break;
            case 5:
                SceneLoader.Instance.RequestLoadLevel("TutorialPartnerSelectMenu", true, 1); break;
            case 6:
                SceneLoader.Instance.RequestLoadLevel("TutorialMissionMenu", true, 1); break;
            case 7:
                SceneLoader.Instance.RequestLoadLevel("TutorialMissionMenu", true, 1); break;
            case 8:
                SceneLoader.Instance.RequestLoadLevel("TutorialMissionMenu", true, 1); break;
            case 9:
                // Step 9 sets up mission 2 with MyTeamLastBattle and keeps step 9.
                ContinueMission(2, 0, 9); break;
            case 10:
                SceneLoader.Instance.RequestLoadLevel("TutorialMissionMenu", true, 1); break;
            case 11:
                SceneLoader.Instance.RequestLoadLevel("TutorialMissionMenu", true, 1); break;
            case 12:
                Observer.TutorialStatus.TutorialPlaying = false;
                // Step 12 clears the flag and goes Home, differing from the default branch only in
                // the last load argument.
                SceneLoader.Instance.RequestLoadLevel("Home", true, 7); break;
            default:
                Observer.TutorialStatus.TutorialPlaying = false;
                // Covers 0, negative values and anything above 12.
                SceneLoader.Instance.RequestLoadLevel("Home", true, 2); break;
        }
    }

    /// <summary>
    /// The stage argument indexes Tutorial.Settings.MissionList directly. Stage 2 uses the player's
    /// last-battle team; every other stage uses TeacherTeam.
    /// </summary>
    private static void ContinueMission(int stage, int round, int cur_step)
    {
        CurrentMissionData data = GameDataUtility.GetCurrentMissionData();
        switch (stage)
        {
            case 0:
                data.SetupBeforeMission((MissionInfo)Tutorial.Settings.MissionList[stage], Tutorial.Settings.TeacherTeam); break;
            case 1:
                data.SetupBeforeMission((MissionInfo)Tutorial.Settings.MissionList[stage], Tutorial.Settings.TeacherTeam); break;
            case 2:
                data.SetupBeforeMission((MissionInfo)Tutorial.Settings.MissionList[stage], Tutorial.Settings.MyTeamLastBattle); break;
            default:
                data.SetupBeforeMission((MissionInfo)Tutorial.Settings.MissionList[stage], Tutorial.Settings.TeacherTeam); break;
        }

        // Sets the step info on the mission data before the MissionMain load is requested.
        data.TutorialSeqInfo.Enabled = true;
        data.TutorialSeqInfo.Step = cur_step;

        SceneLoader.Instance.RequestLoadLevel("MissionMain", true, 1);
    }
}
