/*
 * Runs the scene that shows a gacha result. Awake moves the object far off to animPos and prepares
 * a hidden sparkle effect. Setup tints the box and creature sprites by gacha type and starts the
 * result animation and a timed sound. The Setup overload that takes monsterIds first places
 * material icons, then calls the main Setup. Retry and close are ignored while the monster detail
 * dialog is open. Retry confirms the price and starts a new summon through SummonMenu. Close
 * destroys the temporary objects, restores the camera and calls the single registered close
 * callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public partial class GachaEvent : MonoBehaviour
{
    public SimSprite[] balls;
    public GameObject[] balls2;
    /// <summary>
    /// Slots for material icons, used in the same order as monsterIds in Setup, so there must be at
    /// least as many slots as ids.
    /// </summary>
    public GameObject[] materials;
    
	public GameObject box;
	public GameObject gachamon;

	public GameObject coin;
	public GameObject shadow;
    public SimSprite boxAnim;
    public SimSprite gachamonAnim;
	public SimSprite boxSprite;
	public SimSprite gachamonSprite;
	public Animation boxTwincle;
	
	public SimSprite gachaEventJewelPrefab;
	public EffectJewelBreak breakEffectPrefab;
	
	public GameObject BallFlashPrefab;
	
	public MonsterIconButton monsterIconButtonPrefab;
	public MonsterIcon monsterIconPrefab;
	
	public GameObject openButton;
	public GameObject closeButton;
    public GameObject retryButton;
    public GameObject closeOnlyButton;
	
	public GameObject animationBG;
	
	public GameObject snsWindowPos;
	
	public GetRareMonster rareMonsterEffect;
	public GameObject rareMonsterTwincle;
	
	/// <summary>
	/// Price of the next roll; OnRetry uses it to check slots and build the confirmation message,
	/// and DoRetry passes it to PerformSummon.
	/// </summary>
	private MessageSummonPriceInfo retryPrice;
	private bool openFlag = false;
    /// <summary>
    /// Awake moves the object to this x and y, and GetDestination adds it to every grid position,
    /// so positions are laid out around this offset.
    /// </summary>
    private static readonly Vector3 animPos = new Vector3(10000f, 10000f, 0f);

    /// <summary>
    /// ReturnCameraPos moves CameraGUI back to this position only when it is not zero; zero means
    /// the camera is left where it is.
    /// </summary>
    private Vector3 cameraPos = Vector3.zero;
	
	/// <summary>
	/// SetButtonActiveSwitch goes through this list, so it has to be assigned before OnRetry or
	/// OnClose reach that call.
	/// </summary>
	private List<MonsterIconButton> monsterIconList;
	
	/// <summary>
	/// Objects created for the current result; ClearObjList destroys them on close or retry, so
	/// nothing from the previous roll stays on screen.
	/// </summary>
	private List<GameObject> tmpObjList = new List<GameObject>();
	
	/// <summary>
	/// Set from IsMonsterDetailDialogClosed and cleared while a confirmation is pending, so a
	/// second tap does nothing.
	/// </summary>
	private bool canTapEventButton = true;
	
	private bool isShowRareDialog = false;
	
	// ガチャの種類
	private int gachaType = 0;

	/// <summary>
	/// Rare monster dialogs wait here; ShowRareMonsterDialog takes one per call.
	/// </summary>
	private Queue<MonsterDetailDialog.ResponseParameter> paramRareQueue
        = new Queue<MonsterDetailDialog.ResponseParameter>();
   
	private GameObject Twincle;

	private System.Action closeCallback;

    public void Awake()
    {
        // Keeps the current z and replaces only x and y.
        Vector3 localPos = gameObject.transform.localPosition;
        gameObject.transform.localPosition = new Vector3(animPos.x, animPos.y, localPos.z);

        // レアモンスターのキラキラ
		Twincle = Instantiate(rareMonsterTwincle, Vector3.zero, Quaternion.identity) as GameObject;
		Twincle.transform.parent = this.gameObject.transform;
		Twincle.transform.localPosition = new Vector3(0, 150, -7.5f);
		Twincle.SetActive(false);
    }
    
    /// <summary>
    /// Material icon i goes under materials[i], and its slot animation plays. Then the main Setup
    /// runs with enforceDialog false.
    /// </summary>
    public void Setup(int gachaType, List<MessageMonsterInfo> monsters, MessageSummonPriceInfo _retryPrice, List<int> monsterIds)
    {
        for(int i = 0; i < monsterIds.Count; ++i)
        {
            MonsterIcon monsterIcon = Instantiate(monsterIconPrefab, Vector3.zero, Quaternion.identity) as MonsterIcon;
            tmpObjList.Add(monsterIcon.gameObject);
            monsterIcon.transform.parent = materials[i].transform;
            monsterIcon.transform.localPosition = Vector3.zero;
            DataMonsterRow data = DataTableUtility.GetMonsterData(monsterIds[i]);
            monsterIcon.SetupSelectMenuImages(data);
            monsterIcon.gameObject.SetActive(true);
            materials[i].GetComponent<Animation>().Play();
        }
        
        Setup(gachaType, monsters, _retryPrice, false);
    }

    /// <summary>
    /// Picks a tint and an animation clip by gacha type. For example, type 3 gives the colour (218,
    /// 89, 255)/255 and the clip color_metal_big. Types 2 and 10, 4 and 8, and 5 and 9 share
    /// settings. Only type 7 delays the sound, by 1 second. An unlisted type keeps black and an
    /// empty clip name.
    /// </summary>
    public void Setup(int gachaType, List<MessageMonsterInfo> monsters, MessageSummonPriceInfo _retryPrice, bool enforceDialog)
    {
        this.gachaType = gachaType;
        retryPrice = _retryPrice;

        animationBG.SetActive(true);
        
		Color color = new Color(0.0f, 0.0f, 0.0f);
		string animName = "";
        float animDelay = 0.0f;
		switch(gachaType){
		case 1:
			color = new Color(0.0f, 184.0f/255.0f, 4.0f/255.0f);
			break;
		case 2: case 10:
			color = new Color(228.0f/255.0f, 49.0f/255.0f, 49.0f/255.0f);
			animName = "color_metal_premium";
			break;
		case 3:
			color = new Color(218.0f/255.0f, 89.0f/255.0f, 1.0f);
			animName = "color_metal_big";
			break;
		case 4: case 8:
			color = new Color(242.0f/255.0f, 171.0f/255.0f, 0.0f);
			animName = "color_metal_special";
			break;
		case 5: case 9:
			color = new Color(132.0f/255.0f, 1.0f, 22.0f/255.0f);
			animName = "color_metal_miracle";
			break;
		case 6:
			color = new Color(24.0f/255.0f, 197.0f/255.0f, 234.0f/255.0f);
			animName = "color_metal_deluxe";
			break;
		case 7:
			color = new Color(1.0f, 82.0f/255.0f, 82.0f/255.0f);
			animName = "color_metal_magical";
            animDelay = 1.0f;
			break;
		}
		// Type 1 plays no clip and sets the box and creature animation sprites to white; every
		// other type plays the sparkle and the chosen clip on both.
		if(gachaType == 1){
			boxAnim.SetColor(new Color(1,1,1));
			gachamonAnim.SetColor(new Color(1,1,1));
		}else{
			boxTwincle.Play();
			boxAnim.gameObject.GetComponent<Animation>().Play(animName);
			gachamonAnim.gameObject.GetComponent<Animation>().Play(animName);
		}
		boxSprite.SetColor(color);
		gachamonSprite.SetColor(color);

        openButton.SetActive(false);
        closeButton.SetActive(false);
        retryButton.SetActive(false);
        closeOnlyButton.SetActive(false);

        // Resets the tap guard, which a previous OnClose or OnRetry may have cleared.
        canTapEventButton = true;

		// アニメーションを開始
		StartCoroutine(StartAnimation(monsters, enforceDialog));

        // 音声はカウントに合わせて再生する
        StartCoroutine(DelayedPlayAudio(animDelay));
	}

    /// <summary>
    /// Counts down by frame time, then plays the sound. With zero or a negative delay the loop
    /// never yields, so the sound plays during the Setup call itself.
    /// </summary>
    private IEnumerator DelayedPlayAudio(float seconds)
    {
        while (seconds > 0f)
        {
            seconds -= Time.deltaTime;
            yield return null;
        }
        SeHandler.Instance.Play(18);
    }

    /// <summary>
    /// Replaces any earlier callback; only one is kept.
    /// </summary>
    public void AddCloseCallback(System.Action callback) { closeCallback = callback; }

	/// <summary>
	/// After half a second, shows the next queued dialog with the sparkle. When the queue is empty
	/// it clears isShowRareDialog instead.
	/// </summary>
	private IEnumerator ShowRareMonsterDialog()
	{
		// ちょっと間を置いて
		yield return new WaitForSeconds(0.5f);

		if(paramRareQueue.Count > 0)
		{
            MonsterDetailDialog.Instance.ShowDialog(paramRareQueue.Dequeue());
            StartCoroutine("ShowTwincle");
		} else {
			isShowRareDialog = false;
		}
	}

	/// <summary>
	/// The sparkle appears 0.5 s after it starts and stays visible for 1.5 s.
	/// </summary>
	private IEnumerator ShowTwincle() {
		// 出現時間差

		yield return new WaitForSeconds(0.5f);

		// エフェクト表示
		Twincle.SetActive(true);

		// エフェクト終了时间

		yield return new WaitForSeconds(1.5f);

		// エフェクト非表示
		Twincle.SetActive(false);
	}
	
	/// <summary>
	/// Five-column grid with 120-unit spacing, starting at (-240, 240). Index 7 gives x = 2*120-240
	/// = 0 and y = 240-1*120 = 120, then animPos is added: (10000, 10120, -2).
	/// </summary>
	private static Vector3 GetDestination(int index)
	{
		int x = ((index % 5) * 120) - 240;
		int y = 240 - ((index / 5) * 120);
        return new Vector3(x + animPos.x, y + animPos.y, -2.0f + animPos.z);
	}
	
	/// <summary>
	/// Returns nothing for type 7. Otherwise it finds the rarest monster that has table data;
	/// because the comparison is strict, the first one wins a tie. It returns null if that rarity
	/// is below 5. Rarity 7 or higher uses the gacha window texts; rarity 5 or 6 uses the normal
	/// texts.
	/// </summary>
	private ModalDialogSNS.ResponseParameterSNS GetSnsPostParameter(List<MessageMonsterInfo> monsters)
	{
		if(this.gachaType == 7)
		{
			return null;
		}

		MessageMonsterInfo snsPostMonster = null;
		DataMonsterRow snsPostData = null;
		
		foreach(MessageMonsterInfo monster in monsters)
		{
            DataMonsterRow monsterData = DataTableUtility.GetMonsterData(monster.MonsterId);
            if (monsterData != null)
            {
                if (snsPostData == null || monsterData.rarity > snsPostData.rarity)
                {
                    snsPostMonster = monster;
                    snsPostData = monsterData;
                }
            }
		}
		
		if(snsPostData == null || snsPostData.rarity < 5)
		{
			return null;
		}
		
		// SNSアイコン　使用
		ModalDialogSNS.ResponseParameterSNS param = null;
		
		// 書き込む文言
        string monsterName = MonsterViewName.Name(snsPostData.id);
		string snsMessage = string.Format(StaticMessage.GetMessage("$_SNSPOST_GACHA"), monsterName);
		
		// ポップアップウインドウの内容
		string title, desc;
		
		if(snsPostData.rarity >= 7)
		{
			title = string.Format(StaticMessage.GetMessage("$_SNSPOST_GACHA_WINDOW_TITLE"), monsterName);
			// Unlike the other branch, this text takes no monster name.
			desc = string.Format(StaticMessage.GetMessage("$_SNSPOST_GACHA_WINDOW_TEXT"));
		}
		else
		{
			title = string.Format(StaticMessage.GetMessage("$_SNSPOST_NORMAL_GACHA_WINDOW_TITLE"), monsterName);
			desc = string.Format(StaticMessage.GetMessage("$_SNSPOST_NORMAL_GACHA_WINDOW_TEXT"), monsterName);
		}
		
		param = new ModalDialogSNS.ResponseParameterSNS(title, desc);

        // Passes the monster's instance Id, not its MonsterId.
        param.SetOutsideInfo(2, snsPostMonster.Id, snsMessage, false, false);
		
		return param;
	}
	
	private bool IsMonsterDetailDialogClosed()
	{
		// Also counts as closed when no dialog instance exists.
		MonsterDetailDialog dialog = MonsterDetailDialog.Instance;

		if(dialog != null && dialog.Opened)
		{
			return false;
		}
		return true;
	}

	private void SetButtonActiveSwitch(bool canTapButton)
	{
		foreach(MonsterIconButton button in monsterIconList)
		{
			button.buttonActiveSwitch(canTapButton);
		}
	}
	
	/// <summary>
	/// Resets the dialog's ShowPos, restores the camera when a position was saved, then calls the
	/// close callback if one is set.
	/// </summary>
	public void ReturnCameraPos()
	{
		MonsterDetailDialog.Instance.ShowPos = Vector3.zero;
		if(!this.cameraPos.Equals(Vector3.zero))
		{
            GameObject cameraGUI = GameObject.Find("CameraGUI");
			cameraGUI.transform.localPosition = this.cameraPos;
		}

		if(closeCallback != null) closeCallback();
    }
    
    private void OnOpen()
    {
		SeHandler.Instance.Play(17);
        openFlag = true;
	}
	
	private void OnRetry()
    {
		canTapEventButton = IsMonsterDetailDialogClosed();
		if (canTapEventButton)
		{
            // Rainbow coin rolls skip the slot check. Other resources need free slots for
            // retryPrice.Count monsters; without them the scene closes instead of rolling.
            if((retryPrice.ResourceType != ConstResourceType.RAINBOW_COIN) &&
                !MonsterTeamUtility.CheckMonsterSlotsAvailable(retryPrice.Count))
            {
                // 枠足りない
                OnClose();
            }
            else
            {
            // Buttons stay disabled while the confirmation is open; Cancel enables them again, and
            // Yes goes on to DoRetry.
            canTapEventButton = false;
            SetButtonActiveSwitch(canTapEventButton);
            string message = string.Format(StaticMessage.GetMessage("$_GACHA_ROLL_CONFIRM"), CommonUtils.FormatPrice(retryPrice.Price, retryPrice.ResourceType));

            ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter(ModalDialog.Button.YesNo, message, StaticMessage.GetMessage("$_GACHA_BUTTON_DO"), StaticMessage.GetMessage("$_CANCEL"), delegate()
                {
                    DoRetry();
                }, delegate ()
                    {
                        canTapEventButton = true;
                        SetButtonActiveSwitch(canTapEventButton);
                    });
            ModalDialog.Small.Open(param);
        }
        }
    }

	private void DoRetry()
    {
		canTapEventButton = true;
		this.closeButton.SetActive(false);
        this.retryButton.SetActive(false);
		ClearObjList();
        // The summon runs as a coroutine on this component, so Unity stops it if this object is
        // deactivated or destroyed.
        StartCoroutine(SummonMenu.Instance.PerformSummon(retryPrice));
    }
	
	private void OnClose()
    {
		// Does nothing while the detail dialog is open. Otherwise it locks the buttons before
		// clearing, so the close runs once.
		canTapEventButton = IsMonsterDetailDialogClosed();
		if (canTapEventButton)
		{
			canTapEventButton = false;
			SetButtonActiveSwitch(canTapEventButton);

			ClearObjList();
            ReturnCameraPos();
		}
	}

    private void ClearObjList()
    {
        foreach (var o in tmpObjList)
        {
            Destroy(o);
        }
        // Empties the list after destroying, so a later call does not touch objects that are
        // already destroyed.
        tmpObjList.Clear();
    }
}
