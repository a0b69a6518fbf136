/*
 * Shared helpers for drag-and-drop slot scripts. The properties find the monster icon button
 * parented under this slot. The predicates classify a dragged icon by its monster data or by the
 * name of the slot it sits in, and the marker methods forward to the MonsterMenuCommon singleton.
 * Subclasses handle the drag events themselves, use the predicates to accept or reject a drop, and
 * notify the component on Menu after moving icons.
 */
using System;
using UnityEngine;

/// <summary>
/// ドラッグドロップの基底クラス.
/// </summary>
public class DDBase : MonoBehaviour
{
    public GameObject Menu = null;

    /// <summary>
    /// Searches this slot's hierarchy for the instantiated icon by its clone name. It returns null
    /// when the slot holds no regular icon, which subclasses treat as an empty slot.
    /// </summary>
    public GameObject MonsterButton
    {
        get
        {
            GameObject button = UnityUtil.findGameObjectByName(this.gameObject, "MonsterIconButton(Clone)");
            return button;
        }
    }

    /// <summary>
    /// Prefers a regular icon and only falls back to the friend icon's clone name when none is
    /// found, so a slot holding both yields the regular one.
    /// </summary>
    public GameObject MonsterOrFriendButton
    {
        get
        {
            GameObject button = UnityUtil.findGameObjectByName(this.gameObject, "MonsterIconButton(Clone)");
            if (button == null)
            {
                button = UnityUtil.findGameObjectByName(this.gameObject, "MonsterFriendIconButton(Clone)");
            }

            return button;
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

    /// <summary>
    /// False for null, for objects without MonsterIconButton, and for monsters not flagged as team
    /// members; MyMonsterInfo itself is not null-checked.
    /// </summary>
    protected bool IsTeamMember(GameObject obj)
    {
        if (obj != null)
        {
        	MonsterIconButton button = obj.GetComponent<MonsterIconButton>();
        	if (button != null)
        	{
            	if (button.MyMonsterInfo.TeamMember == true)
            	{
	                return true;
	            }
	        }
        }

        return false;
    }

    /// <summary>
    /// Same shape as IsTeamMember, but tests the favorite flag.
    /// </summary>
    protected bool IsFavoriteMember(GameObject obj)
    {
        if (obj != null)
        {
            MonsterIconButton button = obj.GetComponent<MonsterIconButton>();
            if (button != null)
            {
                if (button.MyMonsterInfo.IsFavorite == true)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Unlike the other predicates, this one defaults to true: null, or an object without UIButton,
    /// counts as superposable, and otherwise the button's IsDraggable flag decides.
    /// </summary>
    public bool IsSuperposable(GameObject obj)
    {
        if (obj != null)
        {
            UIButton button = obj.GetComponent<UIButton>();
            if (button != null)
            {
                return button.IsDraggable;
            }
        }

        return true;
    }

    /// <summary>
    /// Friend icons are recognized only by their clone name, not by any component.
    /// </summary>
    protected bool IsFriend(GameObject obj)
    {
        if (obj != null)
        {
            if (obj.name.Equals("MonsterFriendIconButton(Clone)"))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Exchanges the leader flag only when one side is a leader, then refreshes both icons' leader
    /// images through SendMessage. LeaderSelectable is swapped every time. Both objects must carry
    /// MonsterIconButton.
    /// </summary>
    protected void SwapLeader(GameObject targetObj, GameObject sourceObj)
    {
        MonsterIconButton button = targetObj.GetComponent<MonsterIconButton>();
        MonsterIconButton dragButton = sourceObj.GetComponent<MonsterIconButton>();

        if (dragButton.MyMonsterInfo.Leader || button.MyMonsterInfo.Leader)
        {
            bool tmp = dragButton.MyMonsterInfo.Leader;
            dragButton.MyMonsterInfo.Leader = button.MyMonsterInfo.Leader;
            button.MyMonsterInfo.Leader = tmp;

            targetObj.SendMessage("SetupLeaderImage");
            sourceObj.SendMessage("SetupLeaderImage");
        }

        bool tmp2 = dragButton.MyMonsterInfo.LeaderSelectable;
        dragButton.MyMonsterInfo.LeaderSelectable = button.MyMonsterInfo.LeaderSelectable;
        button.MyMonsterInfo.LeaderSelectable = tmp2;
    }

    /// <summary>
    /// Classifies by the immediate parent's name: a parent whose name starts with ButtonBG counts.
    /// Assumes obj has a parent transform.
    /// </summary>
    protected bool FromFrontPanel(GameObject obj)
    {
        if (obj != null)
        {
            GameObject panel = obj.transform.parent.gameObject;

            if (panel.name.StartsWith("ButtonBG"))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// An exact ButtonTarget parent marks the target slot; this is the same test as
    /// FromEvolveTarget.
    /// </summary>
    protected bool FromSynthesisTarget(GameObject obj)
    {
        if (obj != null)
        {
            GameObject panel = obj.transform.parent.gameObject;

            if (panel.name.Equals("ButtonTarget"))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Same ButtonBG prefix test as FromFrontPanel and FromEvolveMaterial.
    /// </summary>
    protected bool FromSynthesisMaterial(GameObject obj)
    {
        if (obj != null)
        {
            GameObject panel = obj.transform.parent.gameObject;

            if (panel.name.StartsWith("ButtonBG"))
            {
                return true;
            }
        }

        return false;
    }

    protected bool FromEvolveTarget(GameObject obj)
    {
        if (obj != null)
        {
            GameObject panel = obj.transform.parent.gameObject;

            if (panel.name.Equals("ButtonTarget"))
            {
                return true;
            }
        }

        return false;
    }

    protected bool FromEvolveMaterial(GameObject obj)
    {
        if (obj != null)
        {
            GameObject panel = obj.transform.parent.gameObject;

            if (panel.name.StartsWith("ButtonBG"))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Compares Id, not Uid, so two distinct owned monsters with the same Id match. It returns
    /// false if either info is null, and both objects must carry MonsterIconButton.
    /// </summary>
    protected bool IsSameMonster(GameObject lhs, GameObject rhs)
    {
        MonsterIconButton button1 = lhs.GetComponent<MonsterIconButton>();
        MonsterIconButton button2 = rhs.GetComponent<MonsterIconButton>();

        if (button1.MyMonsterInfo != null && button2.MyMonsterInfo != null)
        {
            return button1.MyMonsterInfo.Id == button2.MyMonsterInfo.Id;
        }

        return false;
    }

    /// <summary>
    /// Both marker calls do nothing when the MonsterMenuCommon instance is null.
    /// </summary>
    protected void SetDragEnterMarker(Vector3 pos)
    {
        MonsterMenuCommon com = MonsterMenuCommon.Instance;
        if (com != null)
        {
            com.SetDragEnterMarker(pos);
        }
    }

    protected void ResetDragEnterMarker()
    {
        MonsterMenuCommon com = MonsterMenuCommon.Instance;
        if (com != null)
        {
            com.ResetDragEnterMarker();
        }
    }
}
