/*
 * Keeps track of which kind of mission is selected, and starts a mission through a server request.
 * The selection is held as four ParamBank keys, and setting one of them clears the other three.
 * StartMission sends the chosen team and helper, then either loads the mission scene or returns to
 * the mission menu.
 */
using Dorbetor.PELRILIO.DragonFever.Protocol;
using System;

public static class MissionUtils
{
    /// <summary>
    /// ミッション選択パラメータキー.
    /// </summary>
    private static string[] missionKeyTypes = new string[]
    {
        ParamBank.Key.SelectNormalMission,
        ParamBank.Key.SelectPartyMission,
        ParamBank.Key.SelectPvpMission,
        ParamBank.Key.SelectRaidMission,
    };

    /// <summary>
    /// ミッション選択パラメータ初期化用マーカー.
    /// </summary>
    private static object marker = new object();
    
    public static void ClearTransitMissionSelectMenuFlags()
    {
        // Calls Retrieve on the transit key and discards the result.
        ParamBank.Retrieve<object>(ParamBank.Key.TransitMissionSelectMenu, null);
    }
    
    public static bool IsPvpMissionSelected()
    {
        MessageAreaInfo selectedArea = MessageCacheData.SelectedArea;
        // Returns false when no area is selected.
        return selectedArea != null && selectedArea.AreaType == ConstMission.TYPE_PVP;
    }

    public static void SetSelectedMission(string key, MessageMissionInfo missionInfo)
    {
        MessageCacheData.SelectedMission = missionInfo;
        SetSelectedMissionParam(key);
    }

    
    public static void SetSelectedMissionParam(string key)
    {
        SetSelectedMissionParam(key, marker);
    }

    public static void SetSelectedMissionParam(string key, object o)
    {
        // Stores o under the matching key and null under the other three. A key not in the list
        // sets all four to null.
        foreach(string t in missionKeyTypes)
        {
            ParamBank.Put(t, t == key ? o: null);
        }
    }

    /// <summary>
    /// ミッション開始.
    /// </summary>
    public static void StartMission(int teamIndex, MessageHelperInfo helperInfo, int tipsType)
    {
        // The helper's monster id is passed with the team so that the formation includes the
        // helper.
        var teamInfo = PlayerDataUtility.PlayerData.PlayerMyTeam.GetFormationsWithHelper(teamIndex, helperInfo.Monster.Id);
        
        var message = new MessageGetMissionDetailRequest(
            MessageCacheData.SelectedMission.MissionId,
            MessageCacheData.SelectedArea.AreaType,
            MessageCacheData.SelectedArea.EventType,
            helperInfo.HelperIdentifier,
            teamInfo.A,
            teamInfo.B);
        
        // The handler runs when the response comes back; a reply of another message type is
        // ignored.
        NetworkManager.Controller.AddRequest(message, delegate(BaseMessage _response)
            {
                MessageGetMissionDetailResponse response = _response as MessageGetMissionDetailResponse;
                if (response != null)
                {
                    if (response.Result == ResultCode.SUCCESS)
                    {
                        // Rounds are put in ascending RoundNo order before the mission is built
                        // from them.
                        response.Rounds.Sort(
                            delegate(MessageRoundInfo x, MessageRoundInfo y)
                            {
                                return x.RoundNo - y.RoundNo;
                            }
                        );

                        MissionInfo mission;
                        if (IsPvpMissionSelected())
                        {
                            mission = new MissionPvpInfo(MessageCacheData.SelectedMission, response);
                        }
                        else
                        {
                            mission = new MissionNormalInfo(MessageCacheData.SelectedMission, response);
                        }

                        var data = GameDataUtility.GetCurrentMissionData();
                        MessageCacheData.Helper = helperInfo;
                        // The helper is cached before the mission data is set up and the scene is
                        // loaded.
                        data.SetupBeforeMission(mission, PlayerDataUtility.PlayerData.PlayerMyTeam.GetMyTeamWithHelper(teamIndex));
                        ClearTransitMissionSelectMenuFlags();
                        SceneLoader.Instance.RequestLoadLevel("MissionMain", true, tipsType);
                    }
                    else
                    {
                        if (response.Result == ConstResultCode.PVP_OPPONENT_NOT_FOUND)
                        {
                            // ランク差が条件を満たしていなかったので、常時変化系のデータを更新しておく.
                            PlayerPvpInfo.FlushMissions();
                        }
                        // On any failure the player is sent back to the mission menu.
                        HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.Mission);
                    }
                }
            }
        );
        // The request is only queued by AddRequest and is sent by this call.
        NetworkManager.Controller.PostRequest();
    }

}
