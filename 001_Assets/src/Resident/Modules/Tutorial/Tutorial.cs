/*
 * Controls the tutorial overlay. It owns the scene panels (indexed by the Scene enum), one shared
 * tap button and the part prefabs. Static accessors find live objects with FindObjectOfType on
 * every access. A button tap goes to a one-shot OnTap delegate if one is set; otherwise it goes to
 * every active TutorialSceneBase child. EnableButton and DisableButton push and pop this object as
 * the back-button handler only when the button's state actually changes, so the handler stack
 * stays balanced.
 */
using UnityEngine;
using System;

public class Tutorial : MonoBehaviour, BackButtonHandler
{
    public enum Scene
    {
        Talk,
        InMission,
        Present,
        PartnerSelect,
    }

    /// <summary>
    /// Order must match Scene: Talk is 0, InMission 1, Present 2, PartnerSelect 3.
    /// </summary>
    public GameObject[] scenes;
    public GameObject button;

    /// <summary>
    /// 使用するプレハブ配列
    /// 0:Arrow
    /// 1:MovingArrow
    /// 2:Maker
    /// </summary>
    public GameObject[] partsPrefab;

    /// <summary>
    /// チュートリアル画面を押されたときにブロードキャストするデリゲート(押された後はnullを入れないと機能しない)
    /// </summary>
    public Action OnTap;

    /// <summary>
    /// Searches the loaded scene on each access and returns null when no Tutorial exists; the
    /// prefab accessors below dereference it without checking.
    /// </summary>
    public static Tutorial Instance
    {
        get
        {
            return GameObject.FindObjectOfType(typeof(Tutorial)) as Tutorial;
        }
    }

    public static TutorialSeqBase Sequence
    {
        get
        {
            // Finds whichever TutorialSeqBase is live, such as one created by CreateSeq.
            return GameObject.FindObjectOfType(typeof(TutorialSeqBase)) as TutorialSeqBase;
        }
    }

    public static TutorialSettings Settings
    {
        get
        {
            return Observer.TutorialSettings;
        }
    }

    /// <summary>
    /// 矢印挿絵
    /// </summary>
    public static GameObject Arrow
    {
        get
        {
            // Relies on partsPrefab holding at least three entries in the order documented above.
            return Instance.partsPrefab[0];
        }
    }

    /// <summary>
    /// 移動する矢印挿絵
    /// </summary>
    public static GameObject MovingArrow
    {
        get
        {
            return Instance.partsPrefab[1];
        }
    }

    /// <summary>
    /// ドッカン式
    /// </summary>
    public static GameObject Maker
    {
        get
        {
            return Instance.partsPrefab[2];
        }
    }

    private void Start()
    {
        // Hides all panels so only scenes later passed to WakeUp are visible.
        HideAll();
        // ボタンは他のボタンを押したときにも、戻るボタンを押したときにも表示されるため。
        DisableButton();

        // Looks up the manager by object name and adds one under this object only if none is
        // found.
        GameObject mgr = GameObject.Find("AssetCacheManager");
        if (mgr == null)
            GameObjectUtility.CreateWithComponent<AssetCacheManager>(this.gameObject);
    }

    private void Update()
    {

    }

    public void OnBackButton()
    {
        // Only panels that are active receive the back button.
        TutorialSceneBase[] components = gameObject.GetComponentsInChildren<TutorialSceneBase>();

        foreach (TutorialSceneBase c in components)
        {
            if (c.gameObject.activeSelf)
            {
                c.OnBackButton();
            }
        }
    }

    private void OnButton()
    {
        if (OnTap != null)
        {
            // Copies and clears OnTap before invoking it, so a handler that sets a new OnTap keeps
            // it for the next tap.
            Action o = OnTap;
            OnTap = null;   // 押された後はブロードキャストするデリゲートはすべて消えるので、毎回セット!!
            o();
        }
        else
        {
            TutorialSceneBase[] components = gameObject.GetComponentsInChildren<TutorialSceneBase>();

            foreach (TutorialSceneBase c in components)
            {
                if (c.gameObject.activeSelf)
                {
                    c.OnButton();
                }
            }
        }
    }

    /// <summary>
    /// シーンを表示します。
    /// </summary>
    public TutorialSceneBase WakeUp(Scene scene)
    {
        // Example: WakeUp(Scene.InMission) activates scenes[1] and returns its TutorialSceneBase
        // component.
        GameObject panel = scenes[(int)scene];
        panel.SetActive(true);
        return panel.GetComponent<TutorialSceneBase>();
    }

    /// <summary>
    /// 全てのシーンを非表示にする
    /// </summary>
    public void HideAll()
    {
        foreach (GameObject panel in scenes)
        {
            panel.SetActive(false);
        }
    }

    /// <summary>
    /// 型からシーケンスを作って返す
    /// </summary>
    public TutorialSeqBase CreateSeq(Type t)
    {
        // The sequence object is named after the type and parented here; t must derive from
        // TutorialSeqBase, otherwise the as-cast returns null.
        TutorialSeqBase seq = new GameObject(t.Name)
        {
            transform = { parent = this.gameObject.transform },
        }.AddComponent(t) as TutorialSeqBase;
        return seq;
    }

    /// <summary>
    /// ボタンを無効に
    /// </summary>
    public void DisableButton()
    {
        // Pops the handler only if the button was showing, which matches the single push in
        // EnableButton.
        if (button.activeSelf)
        {
            button.SetActive(false);
            ResidentModule.Instance.PopHandler(this);
        }
    }

    /// <summary>
    /// ボタンを有効に
    /// </summary>
    public void EnableButton()
    {
        if (!button.activeSelf)
        {
            button.SetActive(true);
            ResidentModule.Instance.PushHandler(this);
        }
    }
}
