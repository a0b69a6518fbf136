/*
 * Runs a one-shot batch of server calls when the component starts, then destroys its GameObject.
 * For a new entry it only sends the push token. For a login it also queues the tutorial monster
 * gift request and the tutorial progress request, sends all three in one PostRequest, and writes
 * the results into Observer.TutorialStatus. Callback receives true once the post finishes,
 * whatever the individual results were.
 */
using Dorbetor.PELRILIO.DragonFever.Protocol;
using System.Collections;
using UnityEngine;

public class NetworkGameServices : MonoBehaviour
{
    /// <summary>
    /// Start reads this, so set it right after adding the component and before Start runs.
    /// </summary>
    public bool OnNewEntry { get; set; }
    /// <summary>
    /// Must be assigned before the post finishes, because it is invoked without a null check.
    /// </summary>
    public System.Action<bool> Callback;  // コールバック処理

    IEnumerator Start()
    {
        if (OnNewEntry)
        {
            yield return StartCoroutine(StartOnNewEntry());
        }
        else
        {
            yield return StartCoroutine(StartOnLogin());
        }

        // The GameObject is destroyed only after the chosen branch, including its Callback, has
        // finished.
        Destroy(this.gameObject);
    }

    IEnumerator StartOnNewEntry()
    {
        // プッシュ通知: トークンを送信
        PushNotification.Instance.AddSetPushTokenRequest();
        // Waits for the queued request to be posted before reporting success.
        yield return StartCoroutine(ServerConnection.PostRequest());

        // 正常終了
        Callback(true);
    }

    IEnumerator StartOnLogin()
    {
        // プッシュ通知: トークンを送信
        PushNotification.Instance.AddSetPushTokenRequest();

        // 魔獣渡しを受け取ったか
        ServerConnection.AddRequest(
            new MessageGetTutorialGetMonsterRequest(),
            (BaseMessage _response) =>
            {
                MessageGetTutorialGetMonsterResponse response = _response as MessageGetTutorialGetMonsterResponse;
                // On failure PresentMonsterId is left unchanged.
                if (response.Result == ResultCode.SUCCESS)
                {
                    // 贈ったモンスターのIDを保存
                    Observer.TutorialStatus.PresentMonsterId = response.MonsterId;
                }
            }
            );

        // チュートリアル進行度を取得
        ServerConnection.AddRequest(
            new MessageGetTutorialRequest(),
            (BaseMessage _response) =>
            {
                MessageGetTutorialResponse response = _response as MessageGetTutorialResponse;
                if (response.Result == ResultCode.SUCCESS)
                {
                    // チュートリアル進行度を保存
                    if (NetworkManager.Instance.tutorialSkip)
                    {
                        // When NetworkManager.tutorialSkip is set, the server's progress is
                        // ignored and step 12 is stored.
                        Observer.TutorialStatus.Step = 12;
                    }
                    else
                    {
                        Observer.TutorialStatus.Step = response.ProgressId;
                    }
                }
                else
                {
                    // Any failure result sets the stored step to 1.
                    Observer.TutorialStatus.Step = 1;
                }
            }
            );

        // 実行
        yield return StartCoroutine(ServerConnection.PostRequest());

        // 正常終了
        Callback(true);
    }

}
