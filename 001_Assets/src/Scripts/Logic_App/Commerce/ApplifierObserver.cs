/*
 * Shows Unity Ads video offers and turns completed rewarded views into a server-granted present.
 * ShowOffer stores a one-shot callback and, if an ad can be shown, plays it in the rewarded or
 * non-rewarded zone. The ad handlers registered in Awake then either request the reward from the
 * server and show a present dialog, or simply release the callback.
 */
using System;
using System.Text;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class ApplifierObserver : MonoBehaviour
{
    /// <summary>
    /// One-shot completion action for the current offer; DoCallback clears it before invoking.
    /// </summary>
    private Action callback;
    /// <summary>
    /// Set only when an ad is actually shown; decides whether HandleVideoCompleted asks the server
    /// for a reward.
    /// </summary>
    private bool nextOfferRewarded;
    public string rewardedZoneId = "default";
    public string nonRewardedZoneId = "default";

    /// <summary>
    /// Set in Awake, so the most recently awakened instance is the one returned.
    /// </summary>
    public static ApplifierObserver Instance { get; private set; }
    public event System.Action OnAwardReceived;

    void Awake()
    {
        Instance = this;
        if (UnityAds.isSupported())
        {
            UnityAds.setCampaignsAvailableDelegate(HandleCampaignsAvailable);
            UnityAds.setCampaignsFetchFailedDelegate(HandleCampaignsFetchFailed);
            UnityAds.setVideoCompletedDelegate(HandleVideoCompleted);
            UnityAds.setHideDelegate(HandleVideoHidden);
        }
    }

    private void HandleCampaignsFetchFailed()
    {
    }

    private void HandleCampaignsAvailable()
    {
    }

    private void HandleVideoHidden()
    {
        DoCallback();
    }

    /// <summary>
    /// Only an unskipped rewarded view sends rewardItemKey to the server; the callback then waits
    /// for the response and fires whatever its result.
    /// </summary>
    private void HandleVideoCompleted(string rewardItemKey, bool skipped)
    {
        if (nextOfferRewarded && !skipped)
        {
            NetworkManager.Controller.AddRequest(new MessageReceiveApplifierRewardRequest(rewardItemKey), delegate(BaseMessage _response)
            {
                MessageReceiveApplifierRewardResponse response = _response as MessageReceiveApplifierRewardResponse;
                if (response.Result == ResultCode.SUCCESS)
                {
                    MessagePresentGroupInfo presentGroup = response.Present;
                    if (PresentUtils.HasPresent(presentGroup))
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append(StaticMessage.GetMessage("$_APPLIFIER_PRESENT_RECEIVED"));
                        PresentUtils.FormatContents(presentGroup, sb);
                        sb.Append(StaticMessage.GetMessage("$_APPLIFIER_PRESENT_RECEIVED_ACCEPT"));
                        ModalDialog.Small.Open(new ModalDialog.ResponseParameter(sb.ToString()));
                        PresentUtils.SetPresentReceivedFlag(true);
                        if (OnAwardReceived != null)
                        {
                            OnAwardReceived();
                        }
                    }
                }
                DoCallback();
            });
            NetworkManager.Controller.PostRequest();
        }
        else
        {
            DoCallback();
        }
    }

    /// <summary>
    /// Any exception from the ad SDK is treated as no offer available.
    /// </summary>
    public bool HasOfferAvailable()
    {
        bool result = false;
        try
        {
            result = UnityAds.canShow() && UnityAds.canShowAds();
        }
        catch (Exception)
        {
        }
        return result;
    }

    /// <summary>
    /// Clearing the field before invoking keeps the callback one-shot although both the hide and
    /// completion handlers call this, and lets the callback start a new offer without its new
    /// callback being erased.
    /// </summary>
    private void DoCallback()
    {
        if (callback != null)
        {
            Action cb = callback;
            callback = null;
            cb();
        }
    }

    /// <summary>
    /// The callback is stored before the availability check so that, with no ad, it fires at once
    /// and false is returned. The placement is the Android game ID, a dash and the zone, e.g.
    /// 12345-default.
    /// </summary>
    private bool ShowOffer(bool rewarded, Action callback)
    {
        this.callback = callback;
        bool hasOffer = HasOfferAvailable();
        if (hasOffer)
        {
            nextOfferRewarded = rewarded;
            UnityAds.show(getActiveGameId() + '-' + (rewarded ? rewardedZoneId : nonRewardedZoneId));
        }
        else
        {
            DoCallback();
        }
        return hasOffer;
    }

    public bool ShowOfferWithReward()
    {
        return ShowOffer(true, null);
    }

    public bool ShowOfferWithReward(Action callback)
    {
        return ShowOffer(true, callback);
    }

    public bool ShowOfferWithoutReward(Action callback)
    {
        return ShowOffer(false, callback);
    }
    private string getActiveGameId()
    {
        return UnityAds.SharedInstance.gameIdForAndroid;
    }
}
