/*
 * Runs the monster home menu, which shows the first team's monsters in their battle slots, a
 * friend icon, a timed synthesis campaign banner, and buttons that open sub-menus.
 * CallbackAfterStart builds a pool of four team icons and one friend icon under an off-screen root
 * and sets the static Instance. RequestMenuOpen places the team icons, derives the campaign end
 * time from cached server data, sets the PVP button state and opens the menu. UpdateStep counts
 * the campaign down, hides it when the time runs out and blinks its text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MonsterMenu : MenuBase {

	#region 招鬼状態表示演出パラメタ
	/// <summary>
	/// Blink timing: the campaign text stays visible 1.3 seconds and hidden 0.5 seconds per cycle.
	/// </summary>
	private const float CAMP_TEXT_APPEAR_SECONDS = 1.3f;
	private const float CAMP_TEXT_DISAPPEAR_SECONDS = 0.5f;
	#endregion

	public UnityEngine.Object iconButton;

	public UnityEngine.Object iconFriend;

	public GameObject[] buttonNode;

	public SpriteText campaignText;
	public GameObject restDate;
	public UIButton pvpButton;

	/// <summary>
	/// Exactly four pooled team icons are created, and team member index selects which one is used.
	/// </summary>
	private List<GameObject> button = null;

	private GameObject buttonFriend;

	private SpriteText restDateText;
	private DateTime campaignDateTime;
	private float campaignTextAnimSeconds;
	private GameObject listItemRoot;

	/// <summary>
	/// Null until CallbackAfterStart finishes, since it is assigned as that method's last step.
	/// </summary>
	private static MonsterMenu instance = null;
	public static MonsterMenu Instance {
		get {
			return instance;
		}
	}

	protected override string PlacementTag { get { return "monster_menu"; } }

	/// <summary>
	/// 初期化
	/// </summary>
	public override void CallbackAfterStart() {
		// プール用のオブジェクト
		this.listItemRoot = new GameObject( "ListItemPoolList" );
		this.listItemRoot.transform.parent = base.gameObject.transform;
		// The pool root sits 10000 units up, keeping unplaced icons out of view.
		this.listItemRoot.transform.localPosition = new Vector3( 0, 10000, 0 );

		// バトル参加メンバのアイコン
		this.button = new List<GameObject>();
		for (int i = 0; i < 4; ++i) {
			GameObject node = Instantiate(this.iconButton) as GameObject;
			node.transform.parent = this.listItemRoot.transform;
			node.transform.localPosition = Vector3.zero;
			this.button.Add(node);
		}

		// フレンド用
		this.buttonFriend = Instantiate(this.iconFriend) as GameObject;
		this.buttonFriend.transform.parent = this.listItemRoot.transform;
		this.buttonFriend.transform.localPosition = Vector3.zero;

		// キャンペーンの残り時間
		this.restDateText = this.restDate.GetComponentInChildren<SpriteText>();
		this.campaignText.gameObject.SetActive( false );
		this.restDate.SetActive( false );

		instance = this;
	}

	/// <summary>
	/// メニューのリクエスト
	/// </summary>
	public override void RequestMenuOpen() {
		// パーティメンバの設定
		this.SetupTeamMonsters();

		// The great-success campaign takes precedence; the skill-up campaign is shown only when
		// GreatSec is not positive.
		Dorbetor.PELRILIO.DragonFever.Protocol.MessageGetSynthesisCampaignTimeResponse res2 = MessageCacheData.Get<Dorbetor.PELRILIO.DragonFever.Protocol.MessageGetSynthesisCampaignTimeResponse>( MessageCacheData.Key.SynthesisEvent );
		if( res2 != null ) {
			if( 0 < res2.GreatSec ) {
				DateTime time = MessageCacheData.GetDateTime( MessageCacheData.Key.SynthesisEvent );
				TimeSpan span2 = DateTime.Now.Subtract( time );
				// Remaining time is the server's seconds minus seconds elapsed since the response
				// was cached, so GreatSec 3600 cached 600 seconds ago leaves 3000 seconds.
				long sec = res2.GreatSec - (long)span2.TotalSeconds;
				this.campaignDateTime = DateTimeUtility.LocalTimeAtEnd( sec );
				this.restDate.gameObject.SetActive( true );
				this.campaignText.gameObject.SetActive( true );
				this.campaignText.Text = StaticMessage.GetMessage( "$_SYNTHESIS_BIG_SUCCESS_EVENT_TEXT" );
				this.campaignText.renderer.enabled = true;
				this.campaignTextAnimSeconds = CAMP_TEXT_APPEAR_SECONDS;
			}
			else if( 0 < res2.SkillSec ) {
				DateTime time = MessageCacheData.GetDateTime( MessageCacheData.Key.SynthesisEvent );
				TimeSpan span2 = DateTime.Now.Subtract( time );
				long sec = res2.SkillSec - (long)span2.TotalSeconds;
				this.campaignDateTime = DateTimeUtility.LocalTimeAtEnd( sec );
				this.restDate.gameObject.SetActive( true );
				this.campaignText.gameObject.SetActive( true );
				this.campaignText.Text = StaticMessage.GetMessage( "$_SYNTHESIS_SKILL_UP_EVENT_TEXT" );
				this.campaignText.renderer.enabled = true;
				this.campaignTextAnimSeconds = CAMP_TEXT_APPEAR_SECONDS;
			}
		}

		// PVPボタン
		bool isPvpEnable = PlayerDataUtility.PlayerParameter.IsPvpEnable;
		// A disabled PVP button also has its label hidden.
		this.pvpButton.SetControlState( isPvpEnable ? UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED );
		this.pvpButton.spriteText.Hide( !isPvpEnable );

		this.OpenMenu( HomeMenuController.MenuType.Monster );
	}

	public override void CallbackAfterBringIn() {
		TutorialPvp.OnMenuOpened( this );
	}

	public override void UpdateStep() {
		// Zero ticks means no campaign time was ever set; after expiry the time stays set, so this
		// check keeps hiding the banner each frame.
		if( this.campaignDateTime.Ticks > 0 ) {
			TimeSpan span = DateTimeUtility.TimeSpanFromStartToEnd( this.campaignDateTime );
			if( span.TotalMilliseconds <= 0 ) {
				this.campaignText.gameObject.SetActive( false );
				this.restDate.SetActive( false );
			}
			else {
				this.restDateText.Text = DateTimeUtility.ToDateTimeString( span );
			}
		}

		if( this.campaignText.gameObject.activeSelf ) {
			this.campaignTextAnimSeconds -= Time.deltaTime;
			// When the countdown passes zero the text toggles and reloads 1.3 seconds if now
			// visible or 0.5 if now hidden, dropping any leftover overshoot.
			if( this.campaignTextAnimSeconds < 0 ) {
				this.campaignText.renderer.enabled = !this.campaignText.renderer.enabled;
				if( this.campaignText.renderer.enabled ) {
					this.campaignTextAnimSeconds = CAMP_TEXT_APPEAR_SECONDS;
				}
				else {
					this.campaignTextAnimSeconds = CAMP_TEXT_DISAPPEAR_SECONDS;
				}
			}
		}
	}

	/// <summary>
	/// バトル参加メンバ設定
	/// </summary>
	void SetupTeamMonsters() {
		MonsterTeamInfo team = PlayerDataUtility.My1stTeam;
		int count = team.Count();
		// All pooled icons return to the pool root first, so slots filled on a previous opening
		// are empty before reassignment.
		foreach (GameObject pooled in this.button) {
			pooled.transform.parent = this.listItemRoot.transform;
			pooled.transform.localPosition = Vector3.zero;
		}
		this.buttonFriend.transform.parent = this.listItemRoot.transform;
		this.buttonFriend.transform.localPosition = Vector3.zero;
		for (int index = 0; index < count; ++index) {
			MonsterInfo monsterInfo = team.GetMonster(index);
			monsterInfo.ClearMenuFlags();
			// The leader flag comes from the cached formation's leader uid, and LeaderSelectable
			// is cleared so this menu's detail dialog offers only a close button.
			monsterInfo.SetLeaderFlags( monsterInfo.Uid == MessageCacheData.MyFormation.Leader );
			monsterInfo.LeaderSelectable = false;

			GameObject node = button[index];
			if (node != null) {
				// The slot is chosen by the monster's BattlePos, not by its index in the team.
				node.transform.parent = this.buttonNode[monsterInfo.BattlePos].transform;
				node.transform.localPosition = MenuVector.localPos;
				MonsterIconButton iconButton = node.GetComponentInChildren<MonsterIconButton>();
				iconButton.SetupImages(monsterInfo);
				iconButton.SetDraggable( false );
			}
		}

		// The friend icon takes the first slot with no child after the team is placed; if every
		// slot is filled it stays in the pool.
		for (int i=0; i < this.buttonNode.Length; i++) {
			if (this.buttonNode[i].transform.childCount <= 0) {
				this.buttonFriend.transform.parent = this.buttonNode[i].transform;
				this.buttonFriend.transform.localPosition = MenuVector.localPos;
				MonsterFriendIconButton iconButton = this.buttonFriend.GetComponentInChildren<MonsterFriendIconButton>();
				iconButton.SetDraggable(false);
				break;
			}
		}
	}

	/// <summary>
	/// メニューボタン（パーティ）
	/// </summary>
	void OnTeamMenuButton() {
		// Each menu button only asks HomeMenuObserver for the matching sub-menu.
		HomeMenuObserver.RequestMenu( HomeMenuController.MenuType.MonsterTeam );
	}

	/// <summary>
	/// メニューボタン（図鑑）
	/// </summary>
	void OnBookMenuButton() {
		HomeMenuObserver.RequestMenu( HomeMenuController.MenuType.MonsterBook );
	}

	/// <summary>
	/// メニューボタン（売却）
	/// </summary>
	void OnSellMenuButton() {
		HomeMenuObserver.RequestMenu( HomeMenuController.MenuType.MonsterSellout );
	}

	/// <summary>
	/// メニューボタン（合成）
	/// </summary>
	void OnCombineMenuButton() {
		HomeMenuObserver.RequestMenu( HomeMenuController.MenuType.MonsterSynthesis );
	}

	/// <summary>
	/// メニューボタン（進化）
	/// </summary>
	void OnEvolveMenuButton() {
		HomeMenuObserver.RequestMenu( HomeMenuController.MenuType.MonsterEvolve );
	}

	void OnPvpMenuButton() {
		HomeMenuObserver.RequestMenu( HomeMenuController.MenuType.MonsterPvp );
	}
}
