/*
 * Holds the scene's network settings and shared session state behind a static Instance that Awake
 * sets. It stores the service response and raises OnServiceAvailable when a non-null one is
 * assigned. It picks the request URI from that response or falls back to the login URI. It
 * supplies the uuid and user identifier from the inspector fields when GameContext.DFDebug and
 * overwriteUserProfile are both set, and from Observer.UserProfile otherwise.
 */
using System;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class NetworkManager : MonoBehaviour
{
    static NetworkManager instance;

    public GameContext.ConnectServer connectServer;
    public ConnectionUtility connectionUtility;
    public bool overwriteUserProfile;
    public string userIdentifier;
    public string uuid;

    /// <summary>
    /// Defaults to true; when it is set, the tutorial progress readers use step 12 in place of the
    /// server value.
    /// </summary>
    public bool tutorialSkip = true;
    public bool emulateTimeout;
    public bool emulateResponseStatus;
    public int responseStatus = 200;

    MessageServiceResponse _serviceResponse;

    #region public

    public event Action<MessageServiceResponse> OnServiceAvailable;

    public static NetworkManager Instance { get { return instance; } }

    public static ConnectionUtility Controller { get { return instance.connectionUtility; } }

    public MessageServiceResponse ServiceResponse
    {
        get
        {
            return _serviceResponse;
        }
        set
        {
            // Replacing one non-null response with another logs an error but still goes ahead;
            // assigning null clears it without raising the event.
            if (value != null && _serviceResponse != null)
            {
                Debug.LogError("Overwriting ServiceResponse [old=" + _serviceResponse + ", new=" + value + "]");
            }
            _serviceResponse = value;
            if (value != null && OnServiceAvailable != null)
            {
                // サービス要求の成功を通知する
                OnServiceAvailable(value);
            }
        }
    }

    public string RequestURI
    {
        get
        {
            if (ServiceResponse != null)
            {
                // Once a service response is stored, requests go to its Front address instead of
                // the login URI.
                return ServiceResponse.Front;
            }
            else
            {
                return GameContext.Instance.LoginURI();
            }
        }
    }

    public string Uuid
    {
        get
        {
            if (GameContext.Instance.DFDebug &&
                overwriteUserProfile)
            {
                return uuid;
            }

            // Observerの値を返す
            return Observer.UserProfile.uuid;
        }
    }

    public long UserIdentifier
    {
        get
        {
            if (GameContext.Instance.DFDebug &&
                overwriteUserProfile)
            {
                // Int64.Parse throws when userIdentifier is null or not numeric.
                return System.Int64.Parse(userIdentifier);
            }

            // Observerの値を返す
            return Observer.UserProfile.userIdentifier;
        }
    }
    #endregion

    #region MonoBehaviour メソッド

    void Awake()
    {
        // Each Awake overwrites the static, so with several instances the last to wake wins;
        // before any Awake, Instance is null and Controller throws.
        instance = this;
    }

    #endregion
}
