/*
 * Drop slot for the evolve target. It accepts any icon that does not come from a material slot,
 * and shows or clears the drag marker like the material slot does. On drop it moves the dragged
 * icon here and sends any previous target back to where the dragged icon came from. It then tells
 * MonsterEvolveMenu to apply the change, resets materials if a previous target was displaced, and
 * calls CallbackAfterDragDroped.
 */
using UnityEngine;

public class DDSetEvolveTarget : DDBase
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

            GameObject targetObj = this.MonsterButton;

            if (!IsDragDropAvailable(targetObj, param.dragObj.gameObject))
            {
                return;
            }

            // The slot may be empty; then only the dragged icon moves in and nothing goes back.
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
                menu.SetDragDropObjectToTarget(targetObj, param.dragObj.gameObject);
                // Materials are reset only when a previous target was swapped out; a first
                // placement leaves them as they are.
                if (targetObj != null)
                {
                    menu.ResetMaterials();
                }

                // Callback, evolve target changed
                menu.CallbackAfterDragDroped();
            }
        }
    }

    /// <summary>
    /// Only the material-slot origin is checked; target is not used, so team members, favorites and
    /// friends can all become the target.
    /// </summary>
    private bool IsDragDropAvailable(GameObject target, GameObject dragObj)
    {
        // 素材からのドラッグドロップでないこと
        if (FromEvolveMaterial(dragObj))
        {
            return false;
        }
        return true;
    }
}
