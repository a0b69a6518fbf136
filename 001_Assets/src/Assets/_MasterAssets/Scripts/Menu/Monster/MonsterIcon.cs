/*
 * Draws a monster icon tile: portrait, a level, cost or book-number label, a skill-ball label, and
 * leader, favorite and banner markers. Several Setup methods fill the same child sprites from
 * different sources (owned monster info, mission, book row, friend data), and each decides which
 * markers show. The friend and select-menu variants also collapse markers by scaling them to zero.
 * The banner is hidden at Start; once shown, its alpha follows the shared ResidentModule banner
 * color every frame.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class MonsterIcon : MonoBehaviour {

	public SimSprite leaderObj;			// リーダー表示
	public SimSprite teamObj;				// チーム表示
	public SimSprite favoriteObj;			// お気に入り
	public SpriteText teamText;
	public SpriteText skillBallText;		// スキルボール
	public SpriteText levelObj;
	public SimpleSprite monsterObj;		// モンスター画像

	void Awake() {
		// The skill-ball label starts hidden in Awake, before any Setup call can show it.
		this.skillBallText.Hide( true );
	}

	// Use this for initialization
	void Start () {
		this.teamObj.Hide( true );
	}

	// Update is called once per frame
	void Update () {
		// Only a visible banner follows the shared alpha, so every visible banner pulses in step
		// with the others.
		if( this.teamObj.IsHidden() == false ) {
			ResidentModule	resident = ResidentModule.Instance;
			if( resident != null ) {
				this.UpdateBannerColor( resident.BannerColor.Alpha );
			}
		}
	}

	/// <summary>
	/// モンスター画像とレベルなどを設定
	/// </summary>
	public void SetupImages(MonsterInfo monsterInfo) {
		// レベル設定
		this.levelObj.Text = monsterInfo.Level.ToString( "Lv:#,0" );
		// The format above writes, for example, level 1200 as "Lv:1,200"; the label is then made
		// visible.
		this.levelObj.Hide( false );

		// スキルボール設定
		if( string.IsNullOrEmpty( monsterInfo.SkillBallName ) == false ) {
			// SkillBallName is a message key resolved through StaticMessage, not display text.
			this.skillBallText.Text = StaticMessage.GetMessage( monsterInfo.SkillBallName );
			this.skillBallText.Hide( false );
		}
		else {
			this.skillBallText.Hide( true );
		}

		// リーダー強調表示状態の確認
		this.leaderObj.Hide( !monsterInfo.Leader );

		// お気に入り表示状態の確認
		this.favoriteObj.Hide( !monsterInfo.IsFavorite );

		// イベントＩＤの捜査
		if( MessageCacheData.IsEventMonster( monsterInfo.Id ) == true && monsterInfo.TeamMember == false ) {
			// ギルドイベント参加モンスター
			this.SetupBannerText( StaticMessage.GetMessage( "$_EVENT" ) );
		}
		// チームメンバのチェック
		else if( monsterInfo.TeamMember == true ) {
			// チームメンバ
			this.SetupBannerText( StaticMessage.GetMessage( "$_TEAM" ) );
		}
		else {
			// The event banner is used only for non-team monsters; a team member always gets the
			// team banner; any other monster has no banner.
			this.teamObj.Hide( true );
		}

		// モンスター画像
		this.SetupMonsterImage( monsterInfo.IconNo );
	}

	/// <summary>
	/// モンスター画像とレベルなどを設定
	/// </summary>
	public void SetupMissionImages(MonsterInfo monsterInfo) {
		// レベル設定
		this.levelObj.Hide( true );

		// スキルボール設定
		if( string.IsNullOrEmpty( monsterInfo.SkillBallName ) == false ) {
			this.skillBallText.Text = StaticMessage.GetMessage( monsterInfo.SkillBallName );
			this.skillBallText.Hide( false );
		}
		else {
			this.skillBallText.Hide( true );
		}

		// リーダー強調表示状態の確認
		this.leaderObj.Hide( true );

		// チーム表示状態の確認
		this.teamObj.Hide(true);

		// お気に入り表示状態の確認
		this.favoriteObj.Hide( true );

		// モンスター画像
		this.SetupMonsterImage( monsterInfo.IconNo );
	}

	public void SetupBookImages(DataMonsterRow row) {
		// レベル設定
		if( row.book_id > 0 ) {
			// The book number is shown in place of the level, zero-padded to three digits, so
			// book_id 7 becomes "007"; ids of zero or below give an empty label.
			this.levelObj.Text = row.book_id.ToString("000");
		}
		else {
			this.levelObj.Text = string.Empty;
		}
		this.levelObj.Hide( false );

		// スキルボール設定
		if( string.IsNullOrEmpty( row.name_skillball ) == false ) {
			this.skillBallText.Text = StaticMessage.GetMessage( row.name_skillball );
			this.skillBallText.Hide( false );
		}
		else {
			this.skillBallText.Hide( true );
		}

		// リーダー強調表示状態の確認
		this.leaderObj.Hide( true );

		// チーム表示状態の確認
		this.teamObj.Hide(true);

		// お気に入り表示状態の確認
		this.favoriteObj.Hide( true );

		// モンスター画像
		this.SetupMonsterImage( row.icon_no );
	}

	/// <summary>
	/// リーダー表示
	/// </summary>
	public void SetupLeaderImage(bool leader) {
		this.leaderObj.Hide( !leader );
	}

	/// <summary>
	/// お気に入り表示
	/// </summary>
	public void SetupFavoriteImage( bool favorite ) {
		this.favoriteObj.Hide( !favorite );
	}

	/// <summary>
	/// コスト表示
	/// </summary>
	public void SetupCostText(int cost) {
		// Cost replaces the level text, so 1500 is written as "C:1,500".
		this.levelObj.Text = cost.ToString("C:#,0");
		this.levelObj.Hide( false );
	}

	/// <summary>
	/// レベル表示
	/// </summary>
	public void SetupLevelText(int level) {
		this.levelObj.Text = level.ToString("Lv:#,0");
		this.levelObj.Hide( false );
	}

	/// <summary>
	/// モンスターバナー表示
	/// </summary>
	public void SetupBannerText( string text ) {
		this.teamObj.Hide( false );
		this.teamText.Text = text;
	}

	/// <summary>
	/// Reapplies the same banner choice as SetupImages, restoring it after SetupBannerText has put
	/// other text there.
	/// </summary>
	public void RevertBannerText( MonsterInfo monsterInfo ) {
		// イベントＩＤの捜査
		if( MessageCacheData.IsEventMonster( monsterInfo.Id ) == true && monsterInfo.TeamMember == false ) {
			// ギルドイベント参加モンスター
			this.SetupBannerText( StaticMessage.GetMessage( "$_EVENT" ) );
		}
		// チームメンバのチェック
		else if( monsterInfo.TeamMember == true ) {
			// チームメンバ
			this.SetupBannerText( StaticMessage.GetMessage( "$_TEAM" ) );
		}
		else {
			this.teamObj.Hide( true );
		}
	}

	public void ResetBannerText() {
		this.teamObj.Hide( true );
		// Hides the banner but leaves its text set to the team label for the next time it is
		// shown.
		this.teamText.Text = StaticMessage.GetMessage( "$_TEAM" );
	}

	private void SetupMonsterImage(int iconNo) {
		// Both the material and the atlas pixel offset are looked up by the same icon number.
		this.monsterObj.SetMaterial( ResidentModule.Instance.MaterialBank.GetMonsterIconMaterial( iconNo ) );
		this.monsterObj.SetLowerLeftPixel( MonsterMenuUtility.LowerLeftPixel( iconNo ) );
	}

	public void SetupFriendImages(
		int monsterId,
		int level,
		int exp,
		int skilllevel,
		int leaderSkillId
	) {
		// A temporary message with uid, flavor, tsubo and personalized set to zero lets friend
		// data reuse the normal SetupImages path.
		MessageMonsterInfo messageMonsterInfo = new MessageMonsterInfo(
			0,					// uid
			monsterId,			// monsterId
			level,				// level
			exp,				// exp
			skilllevel,			// skillLevel
			0,					// flavor
			leaderSkillId,		// leaderSkillId
			0,					// tsubo
			0					// personalized
		);
		MonsterInfo monsterInfo = new MonsterInfo( messageMonsterInfo );
		this.SetupImages( monsterInfo );

		// Zero scale keeps these markers invisible whatever their Hide state; the skill label is
		// scaled back to one when a name exists, undoing any zero scale from an earlier setup of
		// the same icon.
		this.leaderObj.transform.localScale = Vector3.zero;
		this.teamObj.transform.localScale = Vector3.zero;
		this.favoriteObj.transform.localScale = Vector3.zero;
		if( string.IsNullOrEmpty( monsterInfo.SkillBallName ) ) {
			this.skillBallText.transform.localScale = Vector3.zero;
		}
		else {
			this.skillBallText.transform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Same marker collapsing as the friend variant, applied after book-style setup from a data
	/// row.
	/// </summary>
	public void SetupSelectMenuImages( DataMonsterRow row ) {
		this.SetupBookImages( row );
		this.leaderObj.transform.localScale = Vector3.zero;
		this.teamObj.transform.localScale = Vector3.zero;
		this.favoriteObj.transform.localScale = Vector3.zero;
		if( string.IsNullOrEmpty( row.name_skillball ) ) {
			this.skillBallText.transform.localScale = Vector3.zero;
		}
		else {
			this.skillBallText.transform.localScale = Vector3.one;
		}
	}

	private void UpdateBannerColor( float a ) {
		// Color is a struct, so each color is read, given the new alpha and written back to both
		// the banner sprite and its text.
		Color tmp = this.teamObj.Color;
		tmp.a = a;
		this.teamObj.Color = tmp;

		tmp = this.teamText.Color;
		tmp.a = a;
		this.teamText.Color = tmp;
	}
}
