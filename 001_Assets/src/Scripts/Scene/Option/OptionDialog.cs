/*
 * Options dialog that mirrors sound, push-notification and Lily settings between on-screen
 * controls and PlayerPrefs. Each time it is brought in, stored values are loaded into the sliders
 * and button pairs and the slider change handlers are attached; on dismiss they are detached and
 * PlayerPrefs is flushed. Changes are written to PlayerPrefs at once and passed to the sound
 * handlers, while the push setting is also sent to the server and rolled back if the server
 * rejects it. A per-frame countdown limits how often a sample sound plays while the SE slider
 * moves.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class OptionDialog : ModalDialog
{
    public GameObject fader;

    public UISlider bgmSlider;

    public UISlider seSlider;

    public UIButton pushOnButton;

    public UIButton pushOffButton;

    public UIButton lilyOnButton;

    public UIButton lilyOffButton;

    public UIButton bgmOnButton;

    public UIButton bgmOffButton;

    /// <summary>
    /// Minimum time between sample SE plays while the SE volume is being adjusted
    /// </summary>
    private const float DefaultPlaySEInterval = 0.5f;

    /// <summary>
    /// Seconds left before another SE sample may play; counted down each frame by UpdateStep and
    /// held at 0 at the bottom.
    /// </summary>
    private float playSEInterval;

    private bool soundEnabled;

    /// <summary>
    /// Run after Start is called.
    /// </summary>
    protected override void CallbackAfterStart()
    {
        if (seSlider != null)
        {
            seSlider.AddInputDelegate(SliderInputDelegate);
        }
        this.playSEInterval = 0;
    }

    /// <summary>
    /// Per frame processing.
    /// </summary>
    protected override void UpdateStep()
    {
        playSEInterval -= Time.deltaTime;
        playSEInterval = Mathf.Max(0, playSEInterval);
    }

    /// <summary>
    /// Run before opened.
    /// </summary>
    protected override void CallbackBeforeBringIn()
    {
        LoadSetting();

        // Attached after LoadSetting and removed in CallbackBeforeDismiss, so handlers are added
        // once per opening and taken off again on close.
        this.bgmSlider.AddValueChangedDelegate(this.BgmVolumeChanged);
        this.seSlider.AddValueChangedDelegate(this.SeVolumeChanged);
    }

    /// <summary>
    /// Run before closed.
    /// </summary>
    protected override void CallbackBeforeDismiss()
    {
        this.bgmSlider.RemoveValueChangedDelegate(this.BgmVolumeChanged);
        this.seSlider.RemoveValueChangedDelegate(this.SeVolumeChanged);
        PlayerPrefs.Save();
    }

    private void Open()
    {
        gameObject.transform.localPosition = MenuVector.modalDialogPos;
        this.fader.SendMessage("FadeOut");
        this.panel.BringIn();
    }

    private void Close()
    {
        PlayerPrefs.Save();

        this.fader.SendMessage("FadeIn");
        this.panel.Dismiss();
    }

    private void LoadSetting()
    {
        this.bgmSlider.Value = PlayerPrefs.GetFloat(SoundOptions.KeyVolumeBgm, SoundOptions.DefaultBgmVolume);

        this.seSlider.Value = PlayerPrefs.GetFloat(SoundOptions.KeyVolumeSe, SoundOptions.DefaultSeVolume);

        // BGM shows as on when the stored master mute value equals MuteOff.
        var bgmEnabled = PlayerPrefs.GetInt(SoundOptions.KeyMuteMaster, SoundOptions.MuteOff) == SoundOptions.MuteOff;

        var lilyEnabled = PlayerPrefs.GetInt(PlayerPrefsManager.LilyEnabled, PlayerPrefsManager.On) == PlayerPrefsManager.On;

        // Push state comes from PushNotification rather than from the stored pref.
        var pushEnabled = PushNotification.Instance.IsPushEnabled();

        UpdateButtonState(bgmEnabled, this.bgmOnButton, this.bgmOffButton);
        UpdateButtonState(lilyEnabled, this.lilyOnButton, this.lilyOffButton);
        UpdateButtonState(pushEnabled, this.pushOnButton, this.pushOffButton);
    }

    #region プッシュ通知設定

    /// <summary>
    /// The pref and buttons change at once, before the server answers. On a failed response the
    /// call repeats with the opposite value and notifyServer false, which restores the previous
    /// state without sending another request. On success, turning push off also cancels any pending
    /// local notifications.
    /// </summary>
    private void UpdatePushSetting(bool enabled, bool notifyServer)
    {
        PlayerPrefs.SetInt(PlayerPrefsManager.PushNotificationEnabled, enabled ? PlayerPrefsManager.On : PlayerPrefsManager.Off);

        // Update buttons
        UpdateButtonState(enabled, this.pushOnButton, this.pushOffButton);

        if (notifyServer)
        {
            // Update server
            PushNotification.Instance.AddSetPushTokenRequest(_response =>
            {
                var res = _response as MessageSetPushNotificationsResponse;
                if (res.Result == ResultCode.SUCCESS)
                {
                    if (!enabled)
                    {
                        PushNotification.Instance.CancelAllPendingLocalNotifications();
                    }
                }
                else
                {
                    // Rollback
                    UpdatePushSetting(!enabled, false);
                }
            });
            StartCoroutine(ServerConnection.PostRequest());
        }
    }

    private void OnPushOnButton()
    {
        // Check if push notifications are actually enabled on the device (ignoring game setting)
        if (!PushNotification.Instance.IsPushDeviceEnabled())
        {
            ModalDialog.Small.OpenInFront(StaticMessage.GetMessage("$_PUSH_DISABLED_DEVICE"));
        }
        else
        {
            this.UpdatePushSetting(true, true);
        }
    }

    private void OnPushOffButton()
    {
        this.UpdatePushSetting(false, true);
    }

    #endregion

    #region Lily設定

    private void UpdateLilySetting(bool enabled)
    {
        PlayerPrefs.SetInt(PlayerPrefsManager.LilyEnabled, enabled ? PlayerPrefsManager.On : PlayerPrefsManager.Off);

        // Update buttons
        UpdateButtonState(enabled, this.lilyOnButton, this.lilyOffButton);
    }

    private void OnLilyOnButton()
    {
        UpdateLilySetting(true);
    }

    private void OnLilyOffButton()
    {
        UpdateLilySetting(false);
    }

    #endregion

    /// <summary>
    ///  Update BGM ON/OFF setting.
    /// </summary>
    /// <param name="enabled">enable or disable</param>
    private void UpdateBgmSetting(bool enabled)
    {
        // The same toggle also sets SeHandler's mute, so turning it off silences sound effects as
        // well as BGM.
        PlayerPrefs.SetInt(SoundOptions.KeyMuteMaster, enabled ? SoundOptions.MuteOff : SoundOptions.MuteOn);
        SeHandler.Instance.MuteEnabled = !enabled;
        UpdateButtonState(enabled, this.bgmOnButton, this.bgmOffButton);
    }

    private void OnBgmOnButton()
    {
        UpdateBgmSetting(true);
        BGMHandler.Instance.RestartBGM();
    }

    private void OnBgmOffButton()
    {
        UpdateBgmSetting(false);
        BGMHandler.Instance.StopBGM();
    }

    /// <summary>
    /// Disables the button for the state already in effect and enables the other, so with on = true
    /// only the off button can be pressed.
    /// </summary>
    private void UpdateButtonState(bool on, UIButton onButton, UIButton offButton)
    {
        onButton.controlIsEnabled = !on;
        offButton.controlIsEnabled = on;
    }

    private void BgmVolumeChanged(IUIObject obj)
    {
        var sender = obj as UISlider;
        if (sender != null)
        {
            PlayerPrefs.SetFloat(SoundOptions.KeyVolumeBgm, sender.Value);
            BGMHandler.Instance.UpdateVolume();
        }
    }

    private void SeVolumeChanged(IUIObject obj)
    {
        var sender = obj as UISlider;
        if (sender != null)
        {
            var value = sender.Value;
            PlayerPrefs.SetFloat(SoundOptions.KeyVolumeSe, value);
            SeHandler.Instance.SeVolume = value;
            // Plays a sample at most once per DefaultPlaySEInterval while dragging: with change
            // events at 0, 0.2 and 0.6 seconds, samples play at 0 and 0.6.
            if (playSEInterval <= 0)
            {
                SeHandler.Instance.Play((int)SeID.Decide, value);
                playSEInterval = DefaultPlaySEInterval;
            }
        }
    }

    private void SliderInputDelegate(ref POINTER_INFO ptr)
    {
        // Plays a sample on release regardless of the countdown, so the chosen volume is heard
        // once the drag ends.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
        {
            SeHandler.Instance.Play((int)SeID.Decide, seSlider.Value);
        }
    }
}
