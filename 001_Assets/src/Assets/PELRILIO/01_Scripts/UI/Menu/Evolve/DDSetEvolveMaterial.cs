/*
 * Drop slot for an evolve material. On DragEnter it shows the marker just in front of the slot if
 * the drop would be accepted, and on exit or cancel it clears the marker. On Dropped it checks
 * again, swaps the slot's current icon with the dragged one, and notifies MonsterEvolveMenu. A
 * material can only replace an icon already in the slot, and only with a monster of the same Id.
 */
using UnityEngine;

public class DDSetEvolveMaterial : DDBase
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnEZDragDrop(EZDragDropParams param)
    {
        if (param.evt == EZDragDropEvent.DragEnter)
        {
            if (!IsDragDropAvailable(this.MonsterButton, param.dragObj.gameObject))
            {
                return;
            }

            // ドロップ対象の近くに居る時はマーカーのみ更新.
            SetDragEnterMarker(this.gameObject.transform.position + new Vector3(0f, 0f, -0.2f));
        }
        else if ((param.evt == EZDragDropEvent.DragExit) ||
                 (param.evt == EZDragDropEvent.Cancelled))
        {
            // ドロップ対象から離れた場合はマーカーリセット.
            ResetDragEnterMarker();
        }
        else if (param.evt == EZDragDropEvent.Dropped)
        {
            // ドロップ対象から離れた場合はマーカーリセット.
            ResetDragEnterMarker();

            // The check is repeated on drop with the icon in the slot at that moment, because
            // DragEnter may have been rejected or the slot may have changed since.
            GameObject targetObj = this.MonsterButton;

            if (!IsDragDropAvailable(targetObj, param.dragObj.gameObject))
            {
                return;
            }

            // The displaced icon keeps its local offset while moving to the dragged icon's old
            // parent, so the two icons trade slots.
            Vector3 target = targetObj.transform.localPosition;

            targetObj.transform.parent = param.dragObj.transform.parent;
            targetObj.transform.localPosition = target;

            param.dragObj.transform.parent = this.transform;

            MonsterEvolveMenu menu = this.Menu.GetComponent<MonsterEvolveMenu>();
            if (menu != null)
            {
                // The menu is told in this order: apply the change, record the pair, then run
                // CheckMaterialLevelAndGoldCoin.
                menu.ApplyDragDropChanged();
                menu.SetDragDropObjectToTarget(targetObj, param.dragObj.gameObject);
                menu.CheckMaterialLevelAndGoldCoin();
            }
        }
    }

    /// <summary>
    /// Rejects team members, favorites, and icons already in the target or a material slot, then
    /// requires an occupied slot holding the same Id. Example: a non-favorite reserve icon with Id
    /// 12 passes onto a slot showing Id 12 but fails on an empty slot.
    /// </summary>
    private bool IsDragDropAvailable(GameObject target, GameObject dragObj)
    {
        if (IsTeamMember(dragObj))
        {
            return false;
        }

        if (IsFavoriteMember(dragObj))
        {
            return false;
        }

        // ターゲットまたは素材からのドラッグドロップでないこと
        if (FromEvolveTarget(dragObj))
        {
            return false;
        }

        if (FromEvolveMaterial(dragObj))
        {
            return false;
        }

        // 素材にはターゲットと同じモンスターしかセット不可
        if (target == null)
        {
            // This also keeps the Dropped branch from reading the transform of a null targetObj.
            return false;
        }

        if (!IsSameMonster(target, dragObj))
        {
            return false;
        }

        return true;
    }
}
