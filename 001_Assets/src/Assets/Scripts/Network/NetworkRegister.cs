/*
 * Registers a new player once on Start, using a freshly generated GUID as the uuid, the PlayerName
 * set beforehand, and language, version and device data. On success it stores the uuid and the
 * server-assigned user identifier in Observer.UserProfile, records the name in TutorialStatus, and
 * saves PlayerPrefs. Either way it reports through OnReceiveResponse and destroys its GameObject.
 */
using System;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class NetworkRegister : MonoBehaviour
{
    public event Action<bool> OnReceiveResponse;

    /// <summary>
    /// Set this before Start runs, because it is read only once, when the request is built.
    /// </summary>
    public string PlayerName { get; set; }

    void Start()
    {
        NetworkManager networkManager = NetworkManager.Instance;
        // Also reads ServiceResponse.AssetBundleVersionDlc, so a stored service response must
        // exist first.
        MessageRegisterRequest request = new MessageRegisterRequest(
            System.Guid.NewGuid().ToString(),
            PlayerName,
            Observer.Instance.Language,
            GameContext.Instance.Version,
            networkManager.ServiceResponse.AssetBundleVersionDlc,
            0,
            Application.platform.ToString(),
            GameContext.Instance.Device,
            GameContext.Instance.DeviceType,
            GameContext.Instance.DeviceModel
        );

        ServerConnection.AddRequest(request,
            (BaseMessage _response) =>
            {
                MessageRegisterResponse response = _response as MessageRegisterResponse;
                if (response.Result == ResultCode.SUCCESS)
                {
                    // UUIDとユーザをデータベースからの返事内容に更新する
                    UserProfile userProfile = Observer.UserProfile;
                    // The uuid is read back from the sent request because the GUID exists only
                    // there.
                    userProfile.uuid = request.Uuid;
                    userProfile.userIdentifier = response.UserIdentifier;
                    userProfile.SetToPlayerPrefs();

                    // TutorialStatus.プレイヤー名を記録
                    Observer.TutorialStatus.PlayerName = PlayerName;
                    Observer.TutorialStatus.SetToPlayerPrefs();

                    // Flushes both SetToPlayerPrefs writes to disk before success is reported.
                    PlayerPrefs.Save();
                    OnReceiveResponse(true);
                }
                else
                {
                    OnReceiveResponse(false);
                }
                Destroy(this.gameObject);
            }
        );
        StartCoroutine(ServerConnection.PostRequest());
    }

    void Update()
    {
    }
}
