/*
 * Fills the tutorial friend list with one helper entry built from Tutorial.Settings.HelperMonster
 * and shown under the tutorial name message. Choosing it calls the mission menu's friend-select
 * handler and releases the input lock keyed by FriendListItem's type name. The ButtonCollider
 * setter turns the select-button colliders of all listed items on or off.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class TutorialMissionFriendMenu : MonoBehaviour
{
    public UIPanel panel;
    public UIScrollList scrollList;
    public GameObject itemPrefab;

    public bool ButtonCollider
    {
        set
        {
            ButtonColliderSetting(value);
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Setup()
    {
        GameObject go = Instantiate(itemPrefab) as GameObject;
        MonsterInfo info = Tutorial.Settings.HelperMonster;
        // Copies each HelperMonster field into the message-format monster record that
        // FriendListItem expects.
        MessageMonsterInfo mon = new MessageMonsterInfo(info.Uid, info.Id, info.Level, info.Exp, info.SkillLevel, info.SellPrice, info.LeaderSkillId, info.LeaderSkillEffect, info.CreateDate);
        System.Collections.Generic.List<MessageResourceInfo> msg_res = new System.Collections.Generic.List<MessageResourceInfo>();
        // Gives the helper an empty resource list and takes its display name from a message key.
        MessageHelperInfo help = new MessageHelperInfo(0L, StaticMessage.GetMessage("$_TUTORIAL_LILY"), 20, 0, 0, 0, msg_res, mon);

        // The item prefab must contain a FriendListItem somewhere in its children.
        FriendListItem item = go.GetComponentInChildren<FriendListItem>();
        item.Setup(
            help,
            Confirm);

        // Each Setup call adds one more item.
        scrollList.AddItem(go);

    }

    private void Confirm()
    {
        TutorialMissionMenu menu = GameObject.FindObjectOfType(typeof(TutorialMissionMenu)) as TutorialMissionMenu;
        if (menu != null)
        {
            menu.OnFriendSelectButton();
            // 親オブジェクトが決定ボタンのデータの原因のせいで取得できないから、ここで解除とやる。(´；ω；｀)ウッ
            InputBlocker.Instance.ColliderUnlock(typeof(FriendListItem).Name);
        }
    }

    /// <summary>
    /// リストに入ってるアイテムのボタンコライダーの有効・無効を切り替える
    /// </summary>
    private void ButtonColliderSetting(bool on)
    {
        // Visits every item currently in the list, and each one must contain a FriendListItem.
        int count = scrollList.Count;
        for (int i = 0; i < count; i++)
        {
            IUIListObject item = scrollList.GetItem(i);
            FriendListItem flItem = item.gameObject.GetComponentInChildren<FriendListItem>();
            flItem.selectButton.collider.enabled = on;
        }
    }
}
