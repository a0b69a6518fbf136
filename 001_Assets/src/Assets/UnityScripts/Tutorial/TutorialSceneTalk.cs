/*
 * Drives a tutorial talk window that steps through a list of message keys, one per tap, and can
 * show a present panel in which a monster image alternates with its evolved form. SetMessage
 * stores the keys and a parallel list of present states, then starts the first dialogue. On its
 * first call it also starts a coroutine that loads both monster textures into the shared asset
 * cache and then sets up the two images. OnButton and OnBackButton either finish the typing text
 * or advance with NextMessage, which closes the scene after the last entry. Update shows the send
 * prompt once typing stops and swaps the two monster panels every 1.5 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialSceneTalk : TutorialSceneBase
{
    /// <summary>
    /// Values for the per-message present state: SetPresent shows the present panel only for
    /// PresentOn and hides it for any other value.
    /// </summary>
    public const int PresentOff = 0;
    public const int PresentOn = 1;

    /// <summary>
    /// Seconds each monster panel stays up before Update swaps to the other one.
    /// </summary>
    private const float AnimationInterval = 1.5f;

    public SpriteText message;
    public UIPanel messageSendPanel;
    /// <summary>
    /// Records whether the send prompt is already in for the current message, so BringIn runs once
    /// per message and not every frame.
    /// </summary>
    private bool messageSendPanelEnabled = false;

    public UIPanel presentPanel;
    /// <summary>
    /// Mirrors whether the present panel is shown, so SetPresent calls BringIn or Dismiss only when
    /// the state changes.
    /// </summary>
    private bool presentPanelEnabled = false;
    public TutorialMonsterImage presentMonster;
    public TutorialMonsterImage presentMonsterAfter;
    public UIPanel monsterPanel;
    public UIPanel monsterAfterPanel;

    public GameObject Background;

    private int messageIndex;
    private List<string> messages;		// メッセージリスト
    /// <summary>
    /// Runs parallel to messages, and the entry at messageIndex selects the present state. It must
    /// have at least as many entries as messages, or the index read fails.
    /// </summary>
    private List<int> presentStates;

    /// <summary>
    /// Seconds left during which OnButton ignores taps. Update counts it down and clamps it at
    /// zero.
    /// </summary>
    private float inputBlockTime;

    /// <summary>
    /// Time gathered toward the next panel swap. SetPresent resets it, so a newly shown present
    /// starts on the before image for a full interval.
    /// </summary>
    private float stateTime;
    private bool monsterBeforeOn = false;
    /// <summary>
    /// Makes SetupPresentMonster start only on the first SetMessage call for this component.
    /// </summary>
    private bool presentMonsterRequested = false;

    private void Start()
    {
    }
	
	private void Update()
    {
        inputBlockTime -= Time.deltaTime;
        inputBlockTime = Mathf.Max(inputBlockTime, 0f);

        // Once the typed text finishes, the send prompt is brought in. SetMessage and NextMessage
        // clear the flag and scale the prompt to zero for each new message.
        if (!message.IsDialogueUpdating && !messageSendPanelEnabled)
        {
            messageSendPanelEnabled = true;
            messageSendPanel.BringIn();
        }

        stateTime += Time.deltaTime;
        if (stateTime >= AnimationInterval)
        {
            // Subtracting the interval instead of zeroing keeps the leftover time: 1.6 s gathered
            // leaves 0.1 s toward the next swap.
            stateTime -= AnimationInterval;

            // The swap runs whether or not the present panel is showing.
            monsterBeforeOn = !monsterBeforeOn;

            if (monsterBeforeOn)
            {
                monsterPanel.BringIn();
                monsterAfterPanel.Dismiss();
            }
            else
            {
                monsterPanel.Dismiss();
                monsterAfterPanel.BringIn();
            }
        }
    }

    // メッセージをセットする
    public override void SetMessage(List<string> messages)
    {
        // Builds a state list of the same length with every entry PresentOff, so three messages
        // give {0, 0, 0} and the present panel stays hidden.
        List<int> presents = new List<int>() ;
        for (int i = 0; i < messages.Count; i++)
        {
            presents.Add(PresentOff);
        }
        SetMessage(messages, presents);
    }

    // プレゼント情報つきでメッセージをセットする
    public void SetMessage(List<string> messages, List<int> presents)
    {
        this.messages = messages;		// メッセージリスト
        messageIndex = 0;
        inputBlockTime = 0f;

        presentStates = presents;

        this.messageSendPanel.transform.localScale = Vector3.zero;
        messageSendPanelEnabled = false;

        // Needs at least one message, because index 0 is read directly.
        this.message.StartDialogue(StaticMessage.GetMessage(messages[this.messageIndex]), MessageSpeed);

        SetPresent(presentStates[this.messageIndex]);

        LogEvent(messages, messageIndex);

        if (!presentMonsterRequested)
        {
            presentMonsterRequested = true;
            StartCoroutine(SetupPresentMonster());
        }
    }

    /// <summary>
    /// 次育成のデータを読み込んで、プレゼントフェイズのイメージをセットアップする
    /// </summary>
    private IEnumerator SetupPresentMonster()
    {
        // セットアップ

        AssetLoader assetLoader = AssetLoader.Create();

        List<string> relativeAssetPath = new List<string>();
        DataMonsterRow monster_before = null;
        DataMonsterRow monster_after = null;

        // The before image comes from PresentMonsterId and the after image from that monster's
        // evolution entry. If either lookup gives null, the coroutine logs an error and stops
        // without setting up any image.
        monster_before = DataTableUtility.GetMonsterData(Observer.TutorialStatus.PresentMonsterId);

        var monster_ev = DataTableUtility.GetEvolutionData(Observer.TutorialStatus.PresentMonsterId);
        if (monster_ev != null)
        {
            monster_after = DataTableUtility.GetMonsterData(monster_ev.evolution_monster_id);
        }

        if (monster_before == null || monster_after == null)
        {
            Debug.LogError("not found present monster");
            yield break;
        }
        else
        {
            relativeAssetPath.Add(assetLoader.monsterAssetPath + monster_before.image);
            relativeAssetPath.Add(assetLoader.monsterAssetPath + monster_after.image);
        }

        // Loaded textures go into the Cache of the scene object named AssetCacheManager before the
        // images are set up.
        AssetCacheManager cacheManager = GameObject.Find("AssetCacheManager").GetComponent<AssetCacheManager>();
        if (cacheManager == null)
        {
            Debug.LogError("not found asset cache manager");
            yield break;
        }

        // ロード開始
        Dictionary<string, GenericPair<int, List<string>>> package = AssetBundleUtility.GetPackageDictionary(assetLoader, relativeAssetPath);

        Dictionary<string, Object> result = new Dictionary<string, Object>();

        foreach (KeyValuePair<string, GenericPair<int, List<string>>> p in package)
        {
            // result is reused for each package, so it is cleared before every load. Only the
            // contents of a load that reports isDone are copied into the cache.
            result.Clear();

            yield return StartCoroutine(assetLoader.Load<Texture2D>(result, p.Key, p.Value.A, p.Value.B));

            if (assetLoader.isDone)
            {
                foreach (KeyValuePair<string, Object> r in result)
                {
                    cacheManager.Cache.Add(r.Key, r.Value);
                }
            }
        }

        // セットアップ
        presentMonster.Setup(monster_before.id);
        // Both images are set up only after every package has been processed.
        presentMonsterAfter.Setup(monster_after.id);
    }

    // このシーンを通してバックボタンが押されたときの処理が委譲される
    public override void OnBackButton()
    {
        // The back button behaves exactly like the main button.
        OnButton();
    }

    // このシーンを通してボタンが押されたときの処理が委譲される
    public override void OnButton()
    {
        // Taps are dropped while the input block is still counting down.
        if (inputBlockTime > 0)
        {
            return;
        }

        // A tap while the text is still typing completes it without advancing. The next tap moves
        // on.
        if (this.message.IsDialogueUpdating)			// 会話文更新中かどうか
        {
            this.message.EndDialogue();
            return;
        }

        NextMessage();
    }

    // 次のメッセージを表示
    private void NextMessage()
    {
        // Once the index passes the last entry, Close is called instead of showing another
        // message.
        this.messageIndex++;
        if (this.messageIndex >= this.messages.Count)
        {
            this.Close();
            return;
        }

        // Hides the send prompt until the new text finishes typing.
        this.messageSendPanel.transform.localScale = Vector3.zero;
        messageSendPanelEnabled = false;

        this.message.StartDialogue(StaticMessage.GetMessage(this.messages[this.messageIndex]), MessageSpeed);

        SetPresent(presentStates[this.messageIndex]);

        LogEvent(messages, messageIndex);
    }

    private void SetPresent(int state)
    {
        // Showing the present also restarts the swap cycle on the before image with a full
        // interval.
        if (state == PresentOn && presentPanelEnabled == false)
        {
            presentPanel.BringIn();
            presentPanelEnabled = true;

            monsterPanel.BringIn();
            monsterAfterPanel.Dismiss();
            stateTime = 0f;
            monsterBeforeOn = true;
        }
        else if (state != PresentOn && presentPanelEnabled == true)
        {
            presentPanel.Dismiss();
            presentPanelEnabled = false;
        }
    }

}
