/*
 * Caches the player's PvP team and PvP mission list and wraps the server calls that load or change
 * them. The team sits in a static field: it is fetched once and then kept up to date locally, both
 * on a save and on monster evolution. The mission list lives in MessageCacheData under the
 * PvpMissions key and is fetched again once that entry expires. A single IsBusy flag is shared by
 * the mission fetch, the team fetch and the team save. While any one of them is in flight, the
 * others return without calling their callback. A successful team save expires the mission cache,
 * so the next WithPvpMissions call asks the server again.
 */
using System;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public static class PlayerPvpInfo
{
    /// <summary>
    /// Null means the team is not loaded, and WithPvpTeamInfo fetches while it is null. ResetTeam
    /// puts an empty instance here, which counts as loaded and stops further fetches.
    /// </summary>
    private static MessagePvpTeamInfo pvpTeamInfo = null;

    private static MessagePvpMissionInfo selectedPvpMissionInfo = null;
    /// <summary>
    /// Starts as the time this class is first used, and is updated only on a successful mission
    /// fetch.
    /// </summary>
    private static DateTime _MissionsReceivedAt = DateTime.Now;

    public static bool IsBusy { get; private set; }
    public static DateTime MissionsReceivedAt {
        get {
            return _MissionsReceivedAt;
        }
    }

    /// <summary>
    /// Queues a team fetch without posting it, so it goes out with the next PostRequest made
    /// elsewhere. It queues nothing when the team is already loaded or a request is busy.
    /// </summary>
    public static void AddPreloadRequest() {
        WithPvpTeamInfo(null, false);
    }

    public static void FlushMissions() {
        MessageCacheData.SetExpired(MessageCacheData.Key.PvpMissions);
    }

    public static void ResetTeam() {
        pvpTeamInfo = new MessagePvpTeamInfo();
    }

    public static bool IsTeamMember(long uid) {
        if (pvpTeamInfo != null) {
            foreach (var m in pvpTeamInfo.Monsters) {
                if (m.MonsterId == uid) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Only the first entry with oldId is renamed. Other cached data is left untouched.
    /// </summary>
    public static void MonsterEvolved(long oldId, long newId) {
        if (pvpTeamInfo == null) {
            return;
        }
        foreach (var m in pvpTeamInfo.Monsters) {
            if (m.MonsterId == oldId) {
                m.MonsterId = newId;
                break;
            }
        }
    }

    /// <summary>
    /// When the cache is valid, the callback runs at once with the cached list. Otherwise the
    /// request is queued and posted, and the callback runs from the response handler even on
    /// failure, given the failed response's Missions. When busy, the method returns and the
    /// callback is never called.
    /// </summary>
    public static void WithPvpMissions(Action<List<MessagePvpMissionInfo>> callback) {
        if (!MessageCacheData.Expired(MessageCacheData.Key.PvpMissions)) {
            if (callback != null) {
                var res = MessageCacheData.Get<MessageGetPvpMissionsResponse>(MessageCacheData.Key.PvpMissions);
                callback(res.Missions);
            }
        } else {
            if (IsBusy) {
                return;
            }
            IsBusy = true;

            NetworkManager.Controller.AddRequest(new MessageGetPvpMissionsRequest(), (BaseMessage _response) => {
                IsBusy = false;

                var response = _response as MessageGetPvpMissionsResponse;
                if (response.Result == ResultCode.SUCCESS) {
                    MessageCacheData.Add(MessageCacheData.Key.PvpMissions, response);
                    _MissionsReceivedAt = DateTime.Now;
                } else {
                    //エラー
                }

                if (callback != null) {
                    callback(response.Missions);
                }
            });
            NetworkManager.Controller.PostRequest();
        }
    }

    public static void WithPvpTeamInfo(Action<MessagePvpTeamInfo> callback) {
        WithPvpTeamInfo(callback, true);
    }

    /// <summary>
    /// With postRequest false, the request stays queued until some other code calls PostRequest.
    /// </summary>
    private static void WithPvpTeamInfo(Action<MessagePvpTeamInfo> callback, bool postRequest) {
        if (pvpTeamInfo != null) {
            if (callback != null) {
                callback(pvpTeamInfo);
            }
        } else {
            if (IsBusy) {
                return;
            }
            IsBusy = true;
            NetworkManager.Controller.AddRequest(new MessageGetPvpTeamRequest(), (BaseMessage _response) => {
                IsBusy = false;

                var response = _response as MessageGetPvpTeamResponse;
                // On failure pvpTeamInfo stays null, so the callback receives null and the next
                // call retries. A successful reply without a team becomes an empty team, so it is
                // not fetched again.
                if (response.Result == ResultCode.SUCCESS) {
                    pvpTeamInfo = response.Team;
                    if (pvpTeamInfo == null) {
                        pvpTeamInfo = new MessagePvpTeamInfo();
                    }
                }

                if (callback != null) {
                    callback(pvpTeamInfo);
                }
            });
            if (postRequest) {
                NetworkManager.Controller.PostRequest();
            }
        }
    }

    public static void SavePvpTeamInfo(MessagePvpTeamInfo newTeamInfo, Action<bool> callback) {
        // An unchanged team reports success without any request. This check runs before IsBusy, so
        // it succeeds even while another request is in flight.
        if (IsEqual(newTeamInfo, pvpTeamInfo)) {
            if (callback != null) {
                callback(true);
            }
            return;
        }
        if (IsBusy) {
            return;
        }
        IsBusy = true;
        NetworkManager.Controller.AddRequest(new MessageSetPvpTeamRequest(newTeamInfo), (BaseMessage _response) => {
            IsBusy = false;

            var response = _response as MessageSetPvpTeamResponse;
            var success = response.Result == ResultCode.SUCCESS;
            if (success) {
                // Keeps the caller's own instance as the cached team, so later changes the caller
                // makes to it also change the cache.
                pvpTeamInfo = newTeamInfo;
                FlushMissions();
            }

            if (callback != null) {
                callback(success);
            }
        });
        NetworkManager.Controller.PostRequest();
    }

    /// <summary>
    /// Same reference or both null counts as equal, and exactly one null counts as different. After
    /// the area and the count match, each monster in team1 is found in team2 by MonsterId, ignoring
    /// list order. The first match must have the same Position and Round: {A at 1} against {A at 2}
    /// gives false.
    /// </summary>
    private static bool IsEqual(MessagePvpTeamInfo team1, MessagePvpTeamInfo team2) {
        if (team1 != team2) {
            if (team1 == null || team2 == null) {
                return false;
            }
            if (team1.PvpAreaId != team2.PvpAreaId) {
                return false;
            }
            if (team1.Monsters.Count != team2.Monsters.Count)  {
                return false;
            }
            foreach(var m1 in team1.Monsters) {
                var foundSame = false;
                foreach (var m2 in team2.Monsters) {
                    if (m2.MonsterId == m1.MonsterId) {
                        if (m1.Position == m2.Position && m1.Round == m2.Round) {
                            foundSame = true;
                        }
                        break;
                    }
                }
                if (!foundSame) {
                    return false;
                }
            }
        }
        return true;
    }
    
    public static bool IsTestMission() {
        // Gives false while no mission has been selected.
        return selectedPvpMissionInfo != null && selectedPvpMissionInfo.Friend == 5;
    }

    public static void RemoveExpiredMission(MessagePvpMissionInfo pvpMissionInfo)
    {
        // Works only on a cached, unexpired list. Remove drops the first element equal to the
        // argument and does nothing when none is present.
        if (!MessageCacheData.Expired(MessageCacheData.Key.PvpMissions))
        {
            MessageGetPvpMissionsResponse response = MessageCacheData.Get<MessageGetPvpMissionsResponse>(MessageCacheData.Key.PvpMissions);
            if (response != null && response.Missions != null)
            {
                response.Missions.Remove(pvpMissionInfo);
            }
        }
    }

    public static void SetSelectedPvpMission(MessagePvpMissionInfo pvpMissionInfo) {
        selectedPvpMissionInfo = pvpMissionInfo;

        // The mission must be non-null with MissionInfo set. It becomes a one-mission PvP area
        // whose id is the mission id, and is also stored through MissionUtils under the PvP
        // selection key.
        MessageCacheData.SelectedArea = new MessageAreaInfo() {
            AreaId = pvpMissionInfo.MissionInfo.MissionId,
            AreaType = ConstMission.TYPE_PVP,
            TotalMissions = 1,
        };
        MissionUtils.SetSelectedMission(ParamBank.Key.SelectPvpMission, pvpMissionInfo.MissionInfo);
    }
}
