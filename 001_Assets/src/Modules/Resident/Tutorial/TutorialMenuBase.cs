/*
 * Base component for tutorial menus. It creates notifier child objects for YES/NO waits and arrow
 * illustrations that are tracked for removal in bulk. It also registers as a back-button handler
 * with an empty default that subclasses can override.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class TutorialMenuBase : MonoBehaviour, BackButtonHandler
{
    /// <summary>
	/// 挿絵の矢印などを削除したりするのに使用
	/// </summary>
    private List<GameObject> arrowList = new List<GameObject>();

    /// <summary>
    /// Each call makes its own notifier and local flag, then yields once per frame until that
    /// notifier's response arrives.
    /// </summary>
    protected IEnumerator WaitNotify()
    {
        bool isWaitingNotify = true;
        TutorialNotifier notifier = CreateNotifier();
        notifier.OnReceiveResponse += (obj) => isWaitingNotify = false;
        do
        {
            yield return null;
        }
        while (isWaitingNotify);
    }

    /// <summary>
    /// 「YESボタン」と「NOボタン」が押されたときに結果を受け取ることができるコンポーネントを持ったオブジェクトを生成し、返します。
    /// </summary>
    protected TutorialNotifier CreateNotifier()
    {
        // The notifier is parented under this object, so destroying this object also destroys the
        // notifier.
        TutorialNotifier notifier = new GameObject("TutorialNotifier")
        {
            transform = { parent = this.gameObject.transform },
        }.AddComponent("TutorialNotifier") as TutorialNotifier;
        return notifier;
    }

    /// <summary>
    /// チュートリアルのシーンを押して消した後に表示する挿絵(始めは画面外)を生成します。
    /// </summary>
    protected void CreateArrow(Vector3 pos, Quaternion rot)
    {
        CreateArrowInside(Tutorial.Arrow, pos, rot);
    }

    /// <summary>
    /// チュートリアルのシーンを押して消した後に表示する挿絵(始めは画面外)を生成します。
    /// 動いている矢印です。
    /// </summary>
    protected void CreateArrowMoveForward(Vector3 pos, Quaternion rot)
    {
        CreateArrowInside(Tutorial.MovingArrow, pos, rot);
    }

    /// <summary>
    /// 挿絵生成
    /// </summary>
    private void CreateArrowInside(GameObject prefab, Vector3 pos, Quaternion rot)
    {
        // A null prefab creates nothing and records nothing.
        if (prefab != null)
        {
            GameObject arrow = Instantiate(prefab) as GameObject;
            // The arrow has no parent, so these local values act as world position and rotation.
            arrow.transform.localPosition = pos;
            arrow.transform.localRotation = rot;
            arrowList.Add(arrow);
            // The prefab must carry a UIPanel; BringIn then animates the arrow onto the screen.
            UIPanel panel = arrow.GetComponent<UIPanel>();
            panel.BringIn();
        }
    }

    /// <summary>
    /// リストに入っている挿絵を未使用にする
    /// </summary>
    protected void DestroyArrowAll()
    {
        foreach(GameObject go in arrowList)
        {
            Destroy(go);
        }

        // Clearing after destruction keeps later calls from touching destroyed objects.
        arrowList.Clear();
    }

    public virtual void OnBackButton()
    {

    }
}
