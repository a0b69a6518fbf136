/*
 * Cycles through other players' rare gacha results, showing the player, the monster's rarity and
 * name, and its icon. With more than one entry, Update moves to the next one every 5 seconds; the
 * page buttons appear only in that case. Clicking sends a friend request to the shown player and
 * stops the cycling until the request answers or is cancelled. Reset clears the list, which stops
 * Update from cycling.
 */
using System.Collections.Generic;
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class GachaGetRareInfoAuto : MonoBehaviour
{
    public MonsterIconButton monsterIconButton;
    public SpriteText userInfo;
    public UIPanel panel;
    public UIButton3D[] pageButton;
    public Transform monsterIconRoot;

    private List<MessageGachaRareInfo> gachaInfos;

    private int gachaInfoIndex;

    private float elapsedSeconds;

    private bool isScrollLock;

    private void Start()
    {
        if (monsterIconButton != null)
        {
            monsterIconButton.transform.parent = monsterIconRoot;
            monsterIconButton.transform.localPosition = new Vector3(-210, 10, -1);
        }
    }

    private void Update()
    {
        // Cycling needs at least two entries; with zero or one the timer never runs.
        if (gachaInfos != null && gachaInfos.Count > 1)
        {
            // スクロール演出中はスクロールしない
            if (!isScrollLock)
            {
                elapsedSeconds += Time.deltaTime;
                // OnNextButton sets the timer back to zero, so the next change comes after another
                // 5 seconds.
                if (elapsedSeconds > 5.0f)
                {
                    OnNextButton();
                }
            }
        }
    }

    public void Setup(List<MessageGachaRareInfo> infos)
    {
        gachaInfos = infos;
        gachaInfoIndex = 0;
        elapsedSeconds = 0.0f;
        foreach (var button in pageButton)
        {
            // Prev and next buttons only make sense with more than one entry.
            button.gameObject.SetActive(1 < infos.Count);
        }
        // An empty list leaves the previous text and icon showing.
        if (infos.Count > 0)
        {
            Setup(infos[gachaInfoIndex]);
        }
    }

    public void Reset()
    {
        gachaInfos = null;
        gachaInfoIndex = 0;
        elapsedSeconds = 0.0f;
    }

    private void Setup(MessageGachaRareInfo info)
    {
        // Expects table data for the monster, because its rarity and leader skill are read without
        // a check.
        DataMonsterRow monsterData = DataTableUtility.GetMonsterData(info.RareMonsterId);
        string monsterName =
            MonsterViewName.Rarity(monsterData.rarity) + " " + MonsterViewName.Name(monsterData);
        userInfo.Text = string.Format(StaticMessage.GetMessage("$_GACHA_LUCKY_PLAYER"), info.Name, monsterName);
        if (monsterIconButton != null)
        {
            monsterIconButton.SetupFriendImages(
                info.RareMonsterId, info.Level, info.Exp, info.SkillLv, monsterData.leader_skill_id);
        }
    }

    private void OnClick()
    {
        // Reads the entry that is shown now. The lock is released in both the response and the
        // cancel callbacks.
        MessageGachaRareInfo info = gachaInfos[gachaInfoIndex];
        isScrollLock = true;
        FriendUtils.SendRequest(
            1,
            "$_FRIEND_REQUEST_SEND",
            "$_FRIEND_REQUEST_SENDED",
            info.Name,
            info.UserIdentifier,
            delegate (Dorbetor.PELRILIO.DragonFever.Protocol.MessageRequestFriendResponse _response) {
                isScrollLock = false;
            },
            delegate () {
                isScrollLock = false;
            });
    }

    private void OnNextButton()
    {
        ++gachaInfoIndex;
        // Wraps to the start: with 3 entries, index 2 goes to 0.
        if (gachaInfoIndex > gachaInfos.Count - 1)
        {
            gachaInfoIndex = 0;
        }
        elapsedSeconds = 0.0f;
        Setup(gachaInfos[gachaInfoIndex]);
        panel.StartTransition("Bring In Forward");
    }

    private void OnPrevButton()
    {
        --gachaInfoIndex;
        if (gachaInfoIndex < 0)
        {
            // Wraps to the end: with 3 entries, index 0 goes to 2.
            gachaInfoIndex = gachaInfos.Count - 1;
        }
        elapsedSeconds = 0.0f;
        Setup(gachaInfos[gachaInfoIndex]);
        panel.StartTransition("Bring In Back");
    }
}
