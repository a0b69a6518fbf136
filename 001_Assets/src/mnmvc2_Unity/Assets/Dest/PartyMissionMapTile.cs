/*
 * Shows one tile of a party mission map and turns taps on it into dialogs and server requests.
 * UpdateTile uses the tile's status to choose what is visible: the number button, or the clear
 * button with either a number or an icon. Update makes the visible element pulse, and Setup
 * animates the tile from the parent's centre out to its grid cell. OnButton checks stamina and
 * then hands the tile to PartyMissionMenu, or offers the shop or a stamina medicine. OnClearButton
 * opens confirm dialogs whose callbacks queue requests with AddRequest and send them with
 * PostRequest. The static inputBlock and pos are shared by every tile.
 */
using System;
using System.Collections;
using System.Text;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class PartyMissionMapTile : MonoBehaviour
{
    public UIButton button;
    public UIButton clearButton;
    public SpriteText number;
    //色設定
    private Color NumberColor = new Color(0, 0.89411765f, 1);
    public SpriteText clearPanelNumber;
    public SimSprite icon;
    public SimSprite maker;
    //マップ変更のアニメーションが起きないようにするフラグ
    public static bool inputBlock = false;
    //Tileの移動アニメ用
    private static Vector3 pos;
    public static Vector3 currentButtonPos { get { return pos; } }
    /// <summary>
    /// Set by UpdateTile and null until then, so Update does nothing before the first Setup or
    /// UpdateTile call.
    /// </summary>
    private MessagePartyMapInfo tileInfo;
    //逐次通信オブジェクト
    private SequentialControl mySequentialControl;
    /// <summary>
    /// Static phase angle for the pulse, shared by all tiles.
    /// </summary>
    private static float scale;

    void Start()
    {
        mySequentialControl = new SequentialControl();
    }

    void Update()
    {
        if (tileInfo != null)
        {
            // Gives a scale between 0.9 and 1.1. For example, scale = π/2 gives sin 1, so wave =
            // 1.1. The phase grows by 0.2 rad per second of deltaTime.
            float wave = Mathf.Sin(scale) * 0.1f + 1.0f;
            scale += 0.2f * Time.deltaTime;
            // Statuses 0, 2, 5 and 6 pulse the icon; these are the statuses OnClearButton acts on.
            // Statuses -1 and 3 pulse the number. Statuses 1 and 4 reset the icon to unit scale.
            // Status 7 resets the clear-panel number.
            switch (tileInfo.Status)
            {
                case 0:
                case 2:
                case 5:
                case 6:
                    icon.transform.localScale = new Vector3(wave, wave, wave);
                    break;
                case -1:
                case 3:
                    number.transform.localScale = new Vector3(wave, wave, wave);
                    break;
                case 1:
                case 4:
                    //清浄の水か宝箱を開いた後のマス
                    icon.transform.localScale = Vector3.one;
                    break;
                case 7:
                    //クリア画面の番号
                    clearPanelNumber.transform.localScale = Vector3.one;
                    break;
            }
        }
    }

    //タイル初期置き
    #region Animation
    public IEnumerator Setup(MessagePartyMapInfo tile)
    {
        // Applies the status visuals first, so the tile already looks right while it flies in.
        UpdateTile(tile);
        // Places column X and row Y on a 5-wide grid centred on cell (2,2) and shifted down 40.
        // For example, X=0, Y=0 with width 100 gives (-200, 160, 0). Each row also gets a z offset
        // of -0.1.
        Vector3 destination = new Vector3((tile.X - 2) * button.width, (2 - tile.Y) * button.width - 40f, -0.1f * tile.Y);
        float anim = 0;
        bool exit = false;
        do
        {
            // Position and scale both grow with anim from zero, so the tile expands out of the
            // parent's origin along a straight line.
            gameObject.transform.localPosition = new Vector3(destination.x * anim, destination.y * anim, destination.z);
            gameObject.transform.localScale = new Vector3(anim, anim, anim);
            // Once anim passes 1, it snaps to the exact destination and unit scale so no overshoot
            // remains.
            if (anim > 1.0f)
            {
                gameObject.transform.localPosition = destination;
                gameObject.transform.localScale = Vector3.one;
                exit = true;
                yield return null;
            }
            // The step is random on each frame, 0 to 10 times deltaTime, averaging 5. Tiles
            // therefore arrive at different moments, on average after about 0.2 s.
            anim += UnityEngine.Random.value * Time.deltaTime * 10;
            yield return null;
        } while (!exit);

        // Only the tile whose number matches the cached OpenTileNo plays the marker blink.
        if (MessageCacheData.OpenTileNo == tile.No)
        {
            StartCoroutine(MakerAnimation());
        }
    }

    /// <summary>
    /// Alpha follows (1 − cos rad) / 2, going 0 → 1 → 0 on each 2π. Running rad up to 720° gives
    /// two blinks, and at 4 rad/s this lasts about 3.1 s. OpenTileNo is then reset to 0 so the
    /// blink does not replay on a later Setup.
    /// </summary>
    IEnumerator MakerAnimation()
    {
        float rad = 0;
        maker.gameObject.SetActive(true);
        do
        {
            float alfa = (-Mathf.Cos(rad) + 1) / 2;
            maker.SetColor(new Color(1f, 1f, 1f, alfa));
            rad += Time.deltaTime * 4;
            yield return null;
        } while (rad < 720 * Mathf.Deg2Rad);
        maker.gameObject.SetActive(false);
        MessageCacheData.OpenTileNo = 0;
    }
    #endregion

    /// <summary>
    /// Stores the tile for Update and the tap handlers. Status -1 and PANEL_SEMIOPEN both show the
    /// number button, white for -1 and pinkish for semi-open. PANEL_CLEAR shows the clear button
    /// with its number. Every other status shows the clear button with an icon whose state is the
    /// status value.
    /// </summary>
    public void UpdateTile(MessagePartyMapInfo tile)
    {
        tileInfo = tile;

        // Puts the number back to its opaque tint before the branches decide visibility.
        number.SetColor(NumberColor);
        gameObject.SetActive(true);
        if (tile.Status == -1)
        {
            number.Text = tile.No.ToString();
            button.gameObject.SetActive(true);
            button.SetColor(Color.white);
            clearButton.gameObject.SetActive(false);
        }
        else if (tile.Status == ConstPartyMission.PANEL_SEMIOPEN)
        {
            number.Text = tile.No.ToString();
            button.gameObject.SetActive(true);
            button.SetColor(new Color(1f, 0.5f, 0.5f));
            clearButton.gameObject.SetActive(false);
        }
        else if (tile.Status == ConstPartyMission.PANEL_CLEAR)
        {
            button.gameObject.SetActive(false);
            clearButton.gameObject.SetActive(true);
            icon.gameObject.SetActive(false);
            clearPanelNumber.gameObject.SetActive(true);
            clearPanelNumber.Text = tile.No.ToString();
        }
        else
        {
            button.gameObject.SetActive(false);
            clearButton.gameObject.SetActive(true);
            clearPanelNumber.gameObject.SetActive(false);
            icon.gameObject.SetActive(true);
            // The raw status value is passed on as the icon state, so the icon must know every
            // status that reaches this branch.
            icon.SetState(tile.Status);
        }
        // The marker is hidden on every update, so a blink started by Setup ends here if
        // UpdateTile runs again during it.
        maker.gameObject.SetActive(false);
    }

    /// <summary>
    /// Alpha drops by 0.6 per second, so the fade takes about 1.7 s. The clear-panel number and the
    /// marker are not faded here.
    /// </summary>
    public IEnumerator FadeOut()
    {
        float alfa = 1;
        while (alfa > 0)
        {
            Color c = new Color(1, 1, 1, alfa);
            button.SetColor(c);
            clearButton.SetColor(c);
            number.SetColor(new Color(NumberColor.r, NumberColor.g, NumberColor.b, alfa));
            icon.SetColor(c);
            alfa = alfa - Time.deltaTime * 0.6f;
            yield return null;
        }
        // Restores opaque colours before deactivating, so a later UpdateTile or Setup shows the
        // tile fully visible.
        button.SetColor(Color.white);
        clearButton.SetColor(Color.white);
        number.SetColor(NumberColor);
        icon.SetColor(Color.white);
        gameObject.SetActive(false);
    }

    private void OnButton()
    {
        if (inputBlock) { return; }
        // The tap sound plays before the stamina check, so it sounds on both branches.
        SeHandler.Instance.Play(14);
        //スタミナ足りる
        if (PlayerDataUtility.PlayerParameter.Stamina >= MessageCacheData.PartyMissionEvent.Stamina)
        {
            // Stores the tile in the cache and its position in the static pos before GetHelper, so
            // the next screen can read which tile was chosen.
            MessageCacheData.TileInfo = tileInfo;
            pos = gameObject.transform.localPosition;
            PartyMissionMenu.Instance.GetHelper();
        }
        else//足りなかったらスタミナ軍シの確認を表示させて使うボタンを押すとアイテム使って選択画面へ
        {
            int itemNum = PlayerDataUtility.PlayerParameter.StaminaMedicine;
            // With no medicine left, a Yes/No dialog is shown. Yes opens the shop menu and No does
            // nothing.
            if (itemNum <= 0)
            {
                ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter(
                    ModalDialog.Button.YesNo
                    , StaticMessage.GetMessage("$_MISSION_NONE_STAMINA")
                    , StaticMessage.GetMessage("$_BUY")
                    , StaticMessage.GetMessage("$_CANCEL")
                    , () =>
                    {
                        HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.Shop);
                    }
                    , () =>
                    {
                    }
                );
                ModalDialog.Small.Open(param);
            }
            else
            {
                // Runs as a coroutine because the medicine flow waits on several dialogs and a
                // network response.
                StartCoroutine(UseStaminaMedicine());
            }
        }
    }

    /// <summary>
    /// The position is recorded for every status, even those the switch ignores. Statuses not
    /// listed open no dialog.
    /// </summary>
    private void OnClearButton()
    {
        if (inputBlock) { return; }
        SeHandler.Instance.Play(14);
        pos = gameObject.transform.localPosition;
        switch (tileInfo.Status)
        {
            case 0:
                // Share 1 lets the second button share the lake with everyone. Share 2 keeps the
                // same labels, but the second button does nothing. Any other Share value opens no
                // dialog.
                if (tileInfo.Share == 1)
                {
                    //自分のみ通信ボタンが使える場合
                    ModalDialog.ResponseParameter p1 = new ModalDialog.ResponseParameter(
                        ModalDialog.Button.YesNo,
                        StaticMessage.GetMessage("$_PARTYMISSION_CURELAKE_CONFIRM"),
                        StaticMessage.GetMessage("$_PARTYMISSION_CURELAKE_CONFIRM_YES"),   //この宝箱使用
                        StaticMessage.GetMessage("$_PARTYMISSION_CURELAKE_CONFIRM_SHARE"), //全員分溜める             
                        new ModalDialog.ResponseCallback(UseCureLake),
                        new ModalDialog.ResponseCallback(ShareCureLake)
                        );
                    ModalDialog.Small.Open(p1);
                }
                else if (tileInfo.Share == 2)
                {
                    //誰かが通信ボタンを押した後の場合
                    ModalDialog.ResponseParameter p2 = new ModalDialog.ResponseParameter(
                        ModalDialog.Button.YesNo,
                        StaticMessage.GetMessage("$_PARTYMISSION_CURELAKE_CONFIRM"),
                        StaticMessage.GetMessage("$_PARTYMISSION_CURELAKE_CONFIRM_YES"),   //この宝箱使用
                        StaticMessage.GetMessage("$_PARTYMISSION_CURELAKE_CONFIRM_SHARE"), //全員分溜める             
                        new ModalDialog.ResponseCallback(UseCureLake),
                        new ModalDialog.ResponseCallback(() => { }));
                    ModalDialog.Small.Open(p2);
                }
                break;
            case 2:
                //宝箱パネルの確認
                if (tileInfo.Share == 1)
                {
                    //自分のみ通信ボタンが使える場合
                    ModalDialog.ResponseParameter p1 = new ModalDialog.ResponseParameter(
                        ModalDialog.Button.YesNo,
                        StaticMessage.GetMessage("$_PARTYMISSION_OPEN_CONFIRM"),
                        StaticMessage.GetMessage("$_PARTYMISSION_OPEN_CONFIRM_YES"),   //宝箱開ける            
                        StaticMessage.GetMessage("$_PARTYMISSION_OPEN_CONFIRM_SHARE"), //全員分溜める             
                        new ModalDialog.ResponseCallback(GetTreasure),
                        new ModalDialog.ResponseCallback(ShareTreasure)
                        );
                    ModalDialog.Small.Open(p1);
                }
                else if (tileInfo.Share == 2)
                {
                    //誰かが通信ボタンを押した後の場合
                    ModalDialog.ResponseParameter p2 = new ModalDialog.ResponseParameter(
                        ModalDialog.Button.YesNo,
                        StaticMessage.GetMessage("$_PARTYMISSION_OPEN_CONFIRM"),
                        StaticMessage.GetMessage("$_PARTYMISSION_OPEN_CONFIRM_YES"), //宝箱開ける
                        StaticMessage.GetMessage("$_PARTYMISSION_OPEN_CONFIRM_SHARE"), //全員分溜める             
                        new ModalDialog.ResponseCallback(GetTreasure),
                        new ModalDialog.ResponseCallback(() => { }));
                    ModalDialog.Small.Open(p2);
                }
                break;
            case 5:
            case 6:
                //階段パネルの確認
                PartyMissionMenu.downStair = true;
                ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter(StaticMessage.GetMessage("$_PARTYMISSION_NEXT_FLOOR_CONFIRM")
                       , new ModalDialog.ResponseCallback(NextFloor)
                       , new ModalDialog.ResponseCallback(() => { })
                   );
                ModalDialog.Small.Open(param);
                break;
        }
    }

    /// <summary>
    /// Waits three times on the sequential control: for the confirm dialog, for the item-use
    /// response, and for the result dialog. Each Pause comes before the action whose callback
    /// resumes it.
    /// </summary>
    IEnumerator UseStaminaMedicine()
    {
        mySequentialControl.Pause();
        int itemNum = PlayerDataUtility.PlayerParameter.StaminaMedicine;
        ModalDialog.ResponseParameter useConfirmParam = new ModalDialog.ResponseParameter(
            ModalDialog.Button.YesNo
            , string.Format(StaticMessage.GetMessage("$_MISSION_LACK_STAMINA"), itemNum)
            , StaticMessage.GetMessage("$_USE")
            , StaticMessage.GetMessage("$_CANCEL")
            , () =>
            {
                // If stamina is already at its maximum, a message is shown and the flow is
                // cancelled, so no item request is sent.
                if (PlayerDataUtility.PlayerParameter.Stamina >= PlayerDataUtility.PlayerParameter.StaminaMax)
                {
                    ModalDialog.Small.Open(new ModalDialog.ResponseParameter(StaticMessage.GetMessage("$_GIFT_ITEM_BUY_MAX")));
                    mySequentialControl.Cancel();
                    return;
                }
                mySequentialControl.Resume();
            }
            , () =>
            {
                mySequentialControl.Cancel();
            }
        );
        ModalDialog.Small.Open(useConfirmParam);
        // Blocks until Yes resumes, or until No or the full-stamina check cancels.
        yield return StartCoroutine(mySequentialControl.Wait());

        if (!mySequentialControl.IsCancel)
        {
            mySequentialControl.Pause();
            // The request component lives on a new child of this tile.
            GameObject innerObj = new GameObject("PlayerUseItem");
            innerObj.transform.parent = gameObject.transform;
            //アイテム使用の通信
            PlayerUseItem request = innerObj.AddComponent("PlayerUseItem") as PlayerUseItem;
            request.UseItemId = ConstResourceType.STAMINA_MEDICINE;
            // On a response, the Shop and ScCharge caches are marked expired, since the item count
            // changed, and the waiting coroutine resumes.
            request.OnReceiveResponse += delegate(MessageUseItemResponse response)
            {
                MessageCacheData.SetExpired(MessageCacheData.Key.Shop);
                MessageCacheData.SetExpired(MessageCacheData.Key.ScCharge);
                mySequentialControl.Resume();
            };
            yield return StartCoroutine(mySequentialControl.Wait());
            mySequentialControl.Pause();
            // Reads the medicine count again after the response so the closing message can show
            // it.
            int itemNum2 = PlayerDataUtility.PlayerParameter.StaminaMedicine;
            ModalDialog.ResponseParameter useParam = new ModalDialog.ResponseParameter(
                string.Format(StaticMessage.GetMessage("$_MISSION_FILL_STAMINA"), itemNum2),
                StaticMessage.GetMessage("$_CLOSE"),
                () =>
                {
                    mySequentialControl.Resume();
                }
            );
            ModalDialog.Small.Open(useParam);
            yield return StartCoroutine(mySequentialControl.Wait());
        }
    }

    /// <summary>
    /// Sends a share request for this tile. On success the map info is refreshed; if the room has
    /// expired, the mission is finished. Other result codes are ignored.
    /// </summary>
    private void ShareTreasure()
    {
        NetworkManager.Controller.AddRequest(new MessageSetPartyMissionPanelRequest(tileInfo.No, ConstPartyMission.REQUEST_SHARE),
        delegate(BaseMessage _response)
        {
            MessageSetPartyMissionPanelResponse response = _response as MessageSetPartyMissionPanelResponse;
            if (response.Result == ResultCode.SUCCESS)//成功
            {
                PartyMissionMenu.Instance.UpdateMapInfo();
            }
            else if (response.Result == ConstResultCode.PARTY_MISSION_ROOM_GAME_EXPIRED)
            {
                PartyMissionMenu.Instance.FinishPartyMission();
            }
        });
        NetworkManager.Controller.PostRequest();
    }

    // 宝箱開ける
    private void GetTreasure()
    {
        NetworkManager.Controller.AddRequest(new MessageSetPartyMissionPanelRequest(tileInfo.No, ConstPartyMission.REQUEST_OPEN),
        delegate(BaseMessage _response)
        {
            MessageSetPartyMissionPanelResponse response = _response as MessageSetPartyMissionPanelResponse;
            if (response.Result == ResultCode.SUCCESS)//成功
            {
                if (response.Status == ConstPartyMission.PANEL_STATUS_OK)
                {
                    StringBuilder str = new StringBuilder();
                    str.Append(StaticMessage.GetMessage("$_PARTYMISSION_OPEND_TREASURE"));
                    str.Append("\n\n");
                    //宝箱のアイテム報酬がある場合
                    if (response.GetBonusItems.Count > 0)
                    {
                        foreach (MessageResourceInfo info in response.GetBonusItems)
                        {
                            // Party power-up, health-up and rare-gem entries get their own
                            // messages. Any other resource is shown as a generic item line
                            // formatted by type and amount.
                            if (info.ResType != ConstResourceType.PARTY_POWER_UP
                                && info.ResType != ConstResourceType.PARTY_HEALTH_UP
                                && info.ResType != ConstResourceType.PARTY_RARE_GEM)
                            {
                                str.Append(StaticMessage.GetMessage("$_PARTYMISSION_GET_ITEMS"));
                                str.Append("\n");
                                str.Append(CommonUtils.FormatPrice(info.Num, info.ResType));
                                str.Append("\n");
                            }
                            else
                            {
                                switch (info.ResType)
                                {
                                    case ConstResourceType.PARTY_POWER_UP:
                                        str.Append(string.Format(StaticMessage.GetMessage("$_PARTYMISSION_POWER_UP"), info.Num));
                                        str.Append("\n");
                                        break;
                                    case ConstResourceType.PARTY_HEALTH_UP:
                                        str.Append(string.Format(StaticMessage.GetMessage("$_PARTYMISSION_HEALTH_UP"), info.Num));
                                        str.Append("\n");
                                        break;
                                    case ConstResourceType.PARTY_RARE_GEM:
                                        str.Append(StaticMessage.GetMessage("$_PARTYMISSION_RARE_DROP"));
                                        str.Append("\n");
                                        break;
                                }
                            }
                            break;
                        }
                    }
                    else if (response.GetBonusMonsters.Count > 0)
                    {
                        //宝箱のモンスター報酬がある場合
                        str.Append(StaticMessage.GetMessage("$_PARTYMISSION_GET_MONSTERS"));
                        str.Append("\n");
                        foreach (MessageMonsterInfo info in response.GetBonusMonsters)
                        {
                            //モンスター名を取得
                            DataMonsterRow monsterData = DataTableUtility.GetMonsterData(info.MonsterId);
                            //色かえつきで
                            str.Append(string.Format("[#FF0000] {0} [#]", MonsterViewName.Name(monsterData)));
                            str.Append("\n");
                        }
                    }
                    //残り時間増やす
                    else if (response.AddTime > 0)
                    {
                        PartyMissionMenu.Instance.UpdateRestTime();
                        // Splits AddTime into hours and a remainder. For example, 135 gives hour 2
                        // and min 15.
                        int hour = response.AddTime / 60;
                        int min = response.AddTime - (hour * 60);
                        str.Append(string.Format(StaticMessage.GetMessage("$_PARTYMISSION_ADD_TIME"), hour, min));
                        str.Append("\n");
                    }
                    ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter(str.ToString()
                        , new ModalDialog.ResponseCallback(() =>
                        {
                            // The tile becomes PANEL_TREASURE_OPEN only when the player closes the
                            // dialog.
                            tileInfo.Status = ConstPartyMission.PANEL_TREASURE_OPEN;
                            UpdateTile(tileInfo);
                        })
                    );
                    ModalDialog.Small.Open(param);
                }
                else if (response.Status == ConstPartyMission.PANEL_STATUS_USED)
                {
                    //他の人に使用された
                    ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter(string.Format(StaticMessage.GetMessage("$_PARTYMISSION_OPEND_TREASURE_OTHER"), response.Name), () =>
                    {
                        tileInfo.Status = ConstPartyMission.PANEL_TREASURE_OPEN;
                        UpdateTile(tileInfo);
                    }
                    );
                    ModalDialog.Small.Open(param);
                }
            }
            else if (response.Result == ConstResultCode.PARTY_MISSION_ROOM_GAME_EXPIRED)
            {
                //終了チェックした
                PartyMissionMenu.Instance.FinishPartyMission();
            }
            else if (response.Result == ConstResultCode.PARTY_MISSION_USED_ITEM_YET)
            {
                //他の人に戦闘状態になっていた
                PartyMissionMenu.Instance.UpdateMapInfo();
            }
        });
        //宝箱とったらパネルが変わるのでフラグを外の人に
        PlayerUpdater.AddParameterAndResources();
        // Sends the request queued above. The callback runs only when the response arrives.
        NetworkManager.Controller.PostRequest();
    }

    private void ShareCureLake()
    {
        NetworkManager.Controller.AddRequest(new MessageSetPartyMissionPanelRequest(tileInfo.No, ConstPartyMission.REQUEST_SHARE),
        delegate(BaseMessage _response)
        {
            MessageSetPartyMissionPanelResponse response = _response as MessageSetPartyMissionPanelResponse;
            if (response.Result == ResultCode.SUCCESS)//成功
            {
                PartyMissionMenu.Instance.UpdateMapInfo();
            }
            else if (response.Result == ConstResultCode.PARTY_MISSION_ROOM_GAME_EXPIRED)
            {
                PartyMissionMenu.Instance.FinishPartyMission();
            }
        });
        NetworkManager.Controller.PostRequest();
    }

    /// <summary>
    /// If stamina is already full, a message is shown and no request is sent.
    /// </summary>
    private void UseCureLake()
    {
        if (PlayerDataUtility.PlayerParameter.StaminaMax <= PlayerDataUtility.PlayerParameter.Stamina)
        {
            ModalDialog.Small.Open(new ModalDialog.ResponseParameter(StaticMessage.GetMessage("$_GIFT_ITEM_BUY_MAX")));
            return;
        }
        NetworkManager.Controller.AddRequest(new MessageSetPartyMissionPanelRequest(tileInfo.No, ConstPartyMission.REQUEST_OPEN),
        delegate(BaseMessage _response)
        {
            MessageSetPartyMissionPanelResponse response = _response as MessageSetPartyMissionPanelResponse;
            if (response.Result == ResultCode.SUCCESS)//成功
            {
                if (response.Status == ConstPartyMission.PANEL_STATUS_OK)
                {
                    // The restored amount is read from the first bonus item in the response.
                    ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter(string.Format(StaticMessage.GetMessage("$_PARTYMISSION_USE_CURELAKE"), response.GetBonusItems[0].Num)
                        , new ModalDialog.ResponseCallback(() =>
                        {
                            // The tile becomes PANEL_CURELAKE_EMPTY only when the dialog is
                            // closed.
                            tileInfo.Status = ConstPartyMission.PANEL_CURELAKE_EMPTY;
                            UpdateTile(tileInfo);
                        })
                    );
                    ModalDialog.Small.Open(param);
                }
                else if (response.Status == ConstPartyMission.PANEL_STATUS_USED)
                {
                    //他の人に使用された
                    ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter(string.Format(StaticMessage.GetMessage("$_PARTYMISSION_USED_CURELAKE_OTHER"), response.Name), () =>
                    {
                        tileInfo.Status = ConstPartyMission.PANEL_CURELAKE_EMPTY;
                        UpdateTile(tileInfo);
                    }
                    );
                    ModalDialog.Small.Open(param);
                }
            }
            else if (response.Result == ConstResultCode.PARTY_MISSION_ROOM_GAME_EXPIRED)
            {
                //終了チェックした
                PartyMissionMenu.Instance.FinishPartyMission();
            }
            else if (response.Result == ConstResultCode.PARTY_MISSION_USED_ITEM_YET)
            {
                //他の人に戦闘状態になっていた
                PartyMissionMenu.Instance.UpdateMapInfo();
            }
        });
        //清浄の水とったらパネルが変わるのでフラグを外の人に
        PlayerUpdater.AddParameterAndResources();
        NetworkManager.Controller.PostRequest();
    }


    //パーティミッションは次の階層があるので
    private void NextFloor()
    {
        // Blocks taps on every tile from this point on, before the request goes out.
        inputBlock = true;
        NetworkManager.Controller.AddRequest(new MessageSetPartyMissionPanelRequest(tileInfo.No, ConstPartyMission.REQUEST_OPEN)
        , delegate(BaseMessage response)
        {
            MessageSetPartyMissionPanelResponse result = (MessageSetPartyMissionPanelResponse)response;
            if (result.Result == ResultCode.SUCCESS)
            {
                // On success the whole map info is fetched again for the next floor.
                PartyMissionMenu.Instance.GetMapInfo();
            }
            else if (result.Result == ConstResultCode.PARTY_MISSION_ROOM_GAME_EXPIRED)
            {
                PartyMissionMenu.Instance.FinishPartyMission();
            }
        });
        NetworkManager.Controller.PostRequest();
    }
}
