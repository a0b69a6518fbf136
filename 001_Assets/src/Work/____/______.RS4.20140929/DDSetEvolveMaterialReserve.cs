/*
 * Drop slot in the reserve list on the evolve screen. It takes back icons dragged out of the
 * target slot or a material slot and rejects anything else. Coming from the target slot, the
 * reserve icon here, if any, becomes the new target and the materials are reset. Coming from a
 * material slot, the reserve icon here must exist and match the dragged monster, and the two icons
 * trade places.
 */
using UnityEngine;

public class DDSetEvolveMaterialReserve : DDBase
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
            // The origin is read from the dragged icon's current parent, before any reparenting.
            bool fromTarget = FromEvolveTarget(param.dragObj.gameObject);
            bool fromMaterial = FromEvolveMaterial(param.dragObj.gameObject);

            if (!IsDragDropAvailable(this.MonsterButton, param.dragObj.gameObject, fromTarget, fromMaterial))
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

            // The origin is worked out again on drop rather than carried over from DragEnter.
            bool fromTarget = FromEvolveTarget(param.dragObj.gameObject);
            bool fromMaterial = FromEvolveMaterial(param.dragObj.gameObject);
            GameObject targetObj = this.MonsterButton;

            if (!IsDragDropAvailable(targetObj, param.dragObj.gameObject, fromTarget, fromMaterial))
            {
                return;
            }

            // Returning from the target slot: the reserve icon here, if any, moves into the target
            // slot, so materials are reset and the menu callback runs.
            if (fromTarget)
            {
                if (targetObj != null)
                {
                    Vector3 target = targetObj.transform.localPosition;

                    targetObj.transform.parent = param.dragObj.transform.parent;
                    targetObj.transform.localPosition = target;
                }

                param.dragObj.transform.parent = this.transform;

                MonsterEvolveMenu menu = this.Menu.GetComponent<MonsterEvolveMenu>();
                if (menu != null)
                {
                    menu.ApplyDragDropChanged();
                    menu.SetDragDropObjectToReserve(targetObj, param.dragObj.gameObject);
                    menu.ResetMaterials();

                    // evolve target changed
                    menu.CallbackAfterDragDroped();
                }
            }
            else if (fromMaterial)
            {
                // targetObj is not null here, because IsDragDropAvailable rejects a material
                // return onto an empty slot.
                Vector3 target = targetObj.transform.localPosition;

                targetObj.transform.parent = param.dragObj.transform.parent;
                targetObj.transform.localPosition = target;

                param.dragObj.transform.parent = this.transform;

                MonsterEvolveMenu menu = this.Menu.GetComponent<MonsterEvolveMenu>();
                if (menu != null)
                {
                    menu.ApplyDragDropChanged();
                    menu.SetDragDropObjectToReserve(targetObj, param.dragObj.gameObject);
                    menu.CheckMaterialLevelAndGoldCoin();
                }
            }
        }
    }

    /// <summary>
    /// Friends are rejected first, then any drag that comes from neither the target slot nor a
    /// material slot. From the target slot, an occupied reserve slot passes only if its monster has
    /// evolution data, and an empty one always passes. From a material slot, the reserve icon here
    /// must exist, must not be a team member or favorite, and must share the dragged monster's Id.
    /// </summary>
    private bool IsDragDropAvailable(GameObject target, GameObject dragObj, bool fromTarget, bool fromMaterial)
    {
        // 友達はNG.
        if (IsFriend(dragObj))
        {
            return false;
        }

        // ターゲットからはターゲットまたは素材からのドラッグドロップ
        // 素材からは素材からのドラッグドロップのみ
        if ((!fromTarget) && (!fromMaterial))
        {
            return false;
        }

        if (fromTarget)
        {
            if (target != null)
            {
                MonsterIconButton button = MonsterMenuUtility.GetMonsterIconButton(target);
                if (!DataTableUtility.ExistsEvolutionData(button.MyMonsterInfo.Id))
                {
                    return false;    // 進化先が無いモンスター
                }
            }
        }
        else if (fromMaterial)
        {
            if (target == null)
            {
                return false;
            }

            // These checks look at the reserve icon that would move into the material slot, not at
            // the dragged one.
            if (IsTeamMember(target))
            {
                return false;
            }

            if (IsFavoriteMember(target))
            {
                return false;
            }

            if (!IsSameMonster(target, dragObj))
            {
                return false;
            }
        }

        return true;
    }
}
