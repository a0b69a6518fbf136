/*
 * Shows a monster's details in a pop-up panel, either for an owned monster (current stats, exp
 * gauge, favorite toggle) or as a catalog entry built from a raw data row. Every public ShowDialog
 * overload ends in ShowDialog(param, prev_param, synthesisResult). That method picks the button
 * and parameter groups, fills the texts through one of the two SetupDialog methods, and brings the
 * panel in. Both setup paths share SetupSymbols for textures, rarity and attribute colors, and
 * SetupSkillTabs for the reused skill tabs. Closing goes through OnCloseButton or OnLeaderButton,
 * and the end of the dismiss transition releases textures and parks the object at standby
 * position.
 */
using System.Collections;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class MonsterDetailDialog : UnityEngine.MonoBehaviour, BackButtonHandler
{
	public enum DialogType
	{
		Monster,
		Book,
	}

	public enum ButtonType
	{
		Close,
		LeaderAndClose,
	}

	/// <summary>
	/// Describes one opening of the dialog: which layout and buttons to use, the data to show, and
	/// the callbacks to run on close, leader or back. The defaults are Monster layout, a single
	/// Close button, no data and no callbacks. Because DontUnloadAsset defaults to false, the
	/// monster textures are released when the dismiss transition ends.
	/// </summary>
	public class ResponseParameter
	{
		public ResponseParameter ()
		{
			Dialog = DialogType.Monster;
			Button = ButtonType.Close;
			MyMonsterInfo = null;
			RawData = null;
			CloseButtonCallback = null;
			LeaderButtonCallback = null;
			BackButtonCallback = null;
			DontUnloadAsset = false;
		}

		public DialogType Dialog { get; set; }

		public ButtonType Button { get; set; }

		/// <summary>
		/// Read only in Monster layout and by the favorite handler; the Book overload leaves it
		/// null.
		/// </summary>
		public MonsterInfo MyMonsterInfo { get; set; }

		public DataMonsterRow RawData { get; set; }

		public ResponseCallback CloseButtonCallback { get; set; }

		public ResponseCallback LeaderButtonCallback { get; set; }

		public ResponseCallback BackButtonCallback { get; set; }

		public bool DontUnloadAsset { get; set; }
	}

	/// <summary>
	/// Stats from before a change. When passed in, attack, HP and level are shown as before/after
	/// pairs through the $_MONSTER_PARAM_UP2 format, and skillLevel becomes the previous level
	/// given to the skill tab.
	/// </summary>
	public class PreviousParameter
	{
		public PreviousParameter ()
		{
		}

		// レベル
		public int Level { get; set; }
		
		// HP(MAX)
		public int HpMax { get; set; }

		// 攻撃力
		public int AttackPt { get; set; }

		// スキルLv
		public int skillLevel { get; set; }
	}

	public delegate void ResponseCallback ();

	// 通常ダイアログ
	public SpriteText bookNo;
	public SpriteText monsterName;
	public SpriteText attribute;
	public AttributeIcons icon;
	public SpriteText cost;
	public SpriteText species;

	// スキルタブ
	public UnityEngine.GameObject skillTabPrefab;
	public UnityEngine.GameObject skillTabs;
	private MonsterSkillTab skillTab;
	private MonsterSkillTab enemySkillTab;
	private MonsterSkillTab leaderSkillTab;
	/// <summary>
	/// Holds the tabs shown for the current monster, in display order. Capacity 3 matches the three
	/// tab kinds (skill, enemy skill, leader skill).
	/// </summary>
	private List<MonsterSkillTab> skillTabList = new List<MonsterSkillTab>(3);
	public SpriteText[] skillName;
	public UnityEngine.GameObject skillLevelPlate;
	public SpriteText skillLevel;
	public UnityEngine.GameObject titlePlate;
	public SpriteText skillDesc;

	// パラメータ
	public SpriteText attackPt;
	public SpriteText attackTurn;
	public SpriteText exp;
	public SpriteText growType;
	public SpriteText hp;
	public SpriteText level;

	// 図鑑
	public SpriteText attackPtBook;
	public SpriteText attackTurnBook;
	public SpriteText growTypeBook;
	public SpriteText hpBook;
	public SpriteText levelBook;

	// モンスター
	public SimpleSprite monsterImage;
	public SimpleSprite monsterImageAfter;
	public SimSprite monsterQuestion;
	/// <summary>
	/// Texture names passed to TextureManager in one batch; cleared and refilled on every
	/// SetupSymbols call.
	/// </summary>
	private List<string> monsterImages = new List<string>();
	
	// レアリティ
	public UnityEngine.GameObject[] rarityObj;

	// 属性カラー
	public SimSprite[] bg_kazari;
	public SimSprite[] bg_kazari_add;
	public SimSprite[] bg_base;
	public SimSprite[] bg_line;
	/// <summary>
	/// Attribute colors, keyed 1 through 6 and filled in Start. SetupSymbols indexes these
	/// directly, so any other attribute value throws KeyNotFoundException.
	/// </summary>
	private Dictionary<int, UnityEngine.Color> windowColor = new Dictionary<int, UnityEngine.Color>();
	private Dictionary<int, UnityEngine.Color> windowBgColor = new Dictionary<int, UnityEngine.Color>();
	private Dictionary<int, UnityEngine.Color> windowKazariAddColor = new Dictionary<int, UnityEngine.Color>();
	
	// ボタン群
	public UnityEngine.GameObject buttonObj;
	public UnityEngine.GameObject buttonSingleObj;
	
	// パラメータ部分
	public UnityEngine.GameObject paramObj;
	public UnityEngine.GameObject paramBookObj;
	
	// root
	public UIPanel panel;
	
	// (モンスター) Exp Gauge
	public UIProgressBar expBar;
	
	// Fader
	public UnityEngine.GameObject fader;

	// Button
	public UIButton[] closeButton;

	public UIStateToggleBtn changeButton;

	public UIButton[] buttons;

	/// <summary>
	/// True while the close or leader action is in progress. SetAllButtonStatus sets it, and
	/// OnCloseButton and OnLeaderButton return early while it is true.
	/// </summary>
	private bool isBusy = false;

	public UIStateToggleBtn favoriteButton;

	// Response Parameter
	private ResponseParameter responseParam = null;
	
	// 進化わりあて切り替え
	private bool monsterImageAfterOn = false;
	private bool hasImageAfter = false;
	private bool hasBonusMonster = false;

	/// <summary>
	/// Looks the dialog up in the scene on every access rather than caching it, and returns null
	/// when none exists.
	/// </summary>
	public static MonsterDetailDialog Instance
	{
		get
		{
			return UnityEngine.Object.FindObjectOfType(typeof(MonsterDetailDialog)) as MonsterDetailDialog;
		}
	}

	public UnityEngine.Vector3 ShowPos { get; set; }

	/// <summary>
	/// Set to true by ShowDialog() and false by both close paths. ShowDialog(MonsterInfo) and Close
	/// rely on it to avoid double opens or closes.
	/// </summary>
	public bool Opened { get; private set; }

	private void Awake()
	{
		ShowPos = UnityEngine.Vector3.zero;
	}

	/// <summary>
	/// Hooks the start of "Bring In Forward" and the end of "Dismiss Forward" to
	/// OnTransitionDelegate, then fills the attribute color tables. Any dialog setup before Start
	/// has run would find these tables empty.
	/// </summary>
	private void Start()
	{
		if (this.panel != null) {
			EZTransition transition = null;

			transition = panel.GetTransition ("Bring In Forward");
			transition.AddTransitionStartDelegate (this.OnTransitionDelegate);

			transition = panel.GetTransition ("Dismiss Forward");
			transition.AddTransitionEndDelegate (this.OnTransitionDelegate);
		}

		windowColor.Add(1, new UnityEngine.Color(1f, 0.3764706f, 0.3764706f));
		windowColor.Add(2, new UnityEngine.Color(0.43529412f, 0.73333335f, 1f));
		windowColor.Add(3, new UnityEngine.Color(0.5019608f, 1f, 0.32156864f));
		windowColor.Add(4, new UnityEngine.Color(1f, 0.7058824f, 0f));
		windowColor.Add(5, new UnityEngine.Color(0.6627451f, 0.41960785f, 1f));
		windowColor.Add(6, new UnityEngine.Color(0.627451f, 0.627451f, 0.627451f));
		windowBgColor.Add(1, new UnityEngine.Color(1f, 0.91764706f, 0.9098039f));
		windowBgColor.Add(2, new UnityEngine.Color(0.9098039f, 0.95686275f, 1f));
		windowBgColor.Add(3, new UnityEngine.Color(0.9254902f, 1f, 0.9098039f));
		windowBgColor.Add(4, new UnityEngine.Color(1f, 0.98039216f, 0.9254902f));
		windowBgColor.Add(5, new UnityEngine.Color(0.9607843f, 0.9098039f, 1f));
		windowBgColor.Add(6, new UnityEngine.Color(0.9529412f, 0.9529412f, 0.9529412f));
		windowKazariAddColor.Add(1, new UnityEngine.Color(1f, 0.85882354f, 0.85882354f));
		windowKazariAddColor.Add(2, new UnityEngine.Color(0.83137256f, 0.9098039f, 0.99607843f));
		windowKazariAddColor.Add(3, new UnityEngine.Color(0.84705883f, 1f, 0.81960785f));
		windowKazariAddColor.Add(4, new UnityEngine.Color(1f, 0.95686275f, 0.8156863f));
		windowKazariAddColor.Add(5, new UnityEngine.Color(0.9411765f, 0.8509804f, 1f));
		windowKazariAddColor.Add(6, new UnityEngine.Color(0.90588236f, 0.90588236f, 0.90588236f));

		//  Start後に表示する
		this.gameObject.transform.localPosition = MenuVector.standbyPos;
	}

	private void Update()
	{
	}

	/// <summary>
	/// Shortcuts are disabled as soon as the dialog starts coming in and re-enabled only after it
	/// has fully left. Textures are released at the end of the dismiss, not earlier, so the images
	/// stay visible while the panel animates out. responseParam must already be set here, which
	/// ShowDialog guarantees.
	/// </summary>
	private void OnTransitionDelegate(EZTransition transition)
	{
		if (transition.name.Equals ("Bring In Forward")) {
			HomeMenuObserver.ShortcutDisable ();
		} else if (transition.name.Equals ("Dismiss Forward")) {
			if (!responseParam.DontUnloadAsset) {
				RevertMonsterImageMaterial ();
			}
			HomeMenuObserver.ShortcutEnable ();
			
			this.gameObject.transform.localPosition = MenuVector.standbyPos;
		}
	}

	/// <summary>
	/// Opens the catalog layout for a monster id with a single Close button. Its close callback
	/// clears isBusy, which undoes the busy flag OnCloseButton set just before calling it.
	/// </summary>
	public void ShowDialog(int monsterId)
	{
		var param = new ResponseParameter();
		param.Button = ButtonType.Close;
		param.Dialog = DialogType.Book;
		param.RawData = DataTableUtility.GetMonsterData(monsterId);
		param.CloseButtonCallback = delegate () {
			isBusy = false;
		};

		Instance.ShowDialog(param);
	}

	public void ShowDialog(MessageMonsterInfo monster)
	{
		ShowDialog(new MonsterInfo(monster));
	}

	/// <summary>
	/// Returns without doing anything when no dialog exists in the scene or one is already open.
	/// After updating the monster with its fused experience, it opens the Monster layout with a
	/// Close button and then plays a sound effect.
	/// </summary>
	public void ShowDialog(MonsterInfo monster)
	{
		MonsterDetailDialog monster_detail_dialog = Instance;
		if (monster_detail_dialog == null || monster_detail_dialog.Opened) {
			return;
		}
		
		var param = new MonsterDetailDialog.ResponseParameter();
		param.Button = MonsterDetailDialog.ButtonType.Close;
		param.Dialog = MonsterDetailDialog.DialogType.Monster;
		param.MyMonsterInfo = monster;

		// 合成経験値を加味し、Updateする。
		param.MyMonsterInfo.Update();

		monster_detail_dialog.ShowDialog(param);
		
		SeHandler.Instance.Play(14);
	}

	/// <summary>
	/// Opens without previous stats; synthesisResult 1 gives the plain exp text, since only 2 adds
	/// the success prefix.
	/// </summary>
	public void ShowDialog(ResponseParameter param)
	{
		ShowDialog(param, null, 1);
	}

	/// <summary>
	/// The order matters: the panel is moved into place first, the texts and images are filled, and
	/// only then is it brought in. Every opening resets the image toggle to the pre-evolution image
	/// and sets changeButton to "Off", so a previous toggle state never carries over.
	/// </summary>
	public void ShowDialog(ResponseParameter param, PreviousParameter prev_param, int synthesisResult)
	{
		this.gameObject.transform.localPosition = ShowPos; 

		responseParam = param;

		// Close uses the single-button group; any other ButtonType shows the multi-button group
		// that includes the leader action.
		if (responseParam.Button == ButtonType.Close) {
			this.buttonObj.SetActive(false);
			this.buttonSingleObj.SetActive(true);
		} else {
			this.buttonObj.SetActive(true);
			this.buttonSingleObj.SetActive(false);
		}

		if (responseParam.Dialog == DialogType.Monster) {
			this.paramObj.SetActive(true);
			this.paramBookObj.SetActive(false);
			SetupDialog(responseParam.MyMonsterInfo, prev_param, synthesisResult);
		} else {
			this.paramObj.SetActive(false);
			this.paramBookObj.SetActive(true);
			SetupDialog(responseParam.RawData);
		}

		monsterImageAfterOn = false; 
		ChangeMonsterImage(monsterImageAfterOn);
		changeButton.SetToggleState("Off");

		ShowDialog();
	}

	/// <summary>
	/// Fills the Monster layout from live monster data. Book number 0 or less shows "---", and
	/// numbers use "#,0", so 1234 displays as "1,234". Without prev_param, the level reads
	/// "current/max"; for example, level 12 with a max of 50 gives "12/50".
	/// </summary>
	private void SetupDialog(MonsterInfo monsterInfo, PreviousParameter prev_param, int synthesisResult)
	{
		MasterMonsterInfo master = monsterInfo.GetMaster();
		
		if (master.BookId > 0) {
			this.bookNo.Text = master.BookId.ToString();
		} else {
			this.bookNo.Text = "---";
		}
		this.monsterName.Text = master.ViewName;
		this.attribute.Text = master.AttributeViewName;
		this.cost.Text = master.Cost.ToString("#,0");
		this.species.Text = master.SpeciesViewName;
		this.icon.SetVisible(master.Attribute, true);
		
		if (prev_param != null) {
			this.attackPt.Text = string.Format(StaticMessage.GetMessage("$_MONSTER_PARAM_UP2"), prev_param.AttackPt, monsterInfo.AttackPoint);
		} else {
			this.attackPt.Text = monsterInfo.AttackPoint.ToString("#,0");
		}
		this.attackTurn.Text = monsterInfo.DefaultAttackTurn.ToString("#,0");
		
		this.growType.Text = master.GrowTypeViewName;
		
		if (prev_param != null) {
			this.hp.Text = string.Format(StaticMessage.GetMessage("$_MONSTER_PARAM_UP2"), prev_param.HpMax, monsterInfo.MaxHp);
		} else {
                this.hp.Text = monsterInfo.MaxHp.ToString("#,0");
		}
		
		if (prev_param != null) {
			this.level.Text = string.Format(StaticMessage.GetMessage("$_MONSTER_PARAM_UP2"), prev_param.Level, monsterInfo.Level);
		} else {
			int level_max = DataTableUtility.GetMaxLevel(monsterInfo.Rarity, monsterInfo.GrowType);
			this.level.Text = monsterInfo.Level.ToString("#,0") + "/" + level_max.ToString("#,0");
		}

		// 進化ボーナスモンスター
		hasBonusMonster = HasEvolutionBonus(monsterInfo.Id);

		// 進化後モンスター
		string image_after_path = null;
		// A bonus monster always shows the change button but loads no after-image, because the
		// toggle then shows the question sprite. Otherwise the button is hidden when no evolved
		// image exists.
		if (hasBonusMonster) {
			this.changeButton.Hide(false);
		} else {
			image_after_path = GetMonsterImageAfter(monsterInfo.Id, monsterInfo.Rarity);
			this.changeButton.Hide(image_after_path == null);
		}

		// 進化前モンスター
		SetupSymbols(master.Size, master.Rarity, master.Attribute, master.Species, master.ImageFile, image_after_path);

		// (モンスター) Exp Gauge
		int now_exp = 0;
		// Computes the gauge as the span between the current level's and the next level's exp
		// thresholds. For example, with level 5 at 100, level 6 at 250 and Exp 160, the text is
		// "60/150" and the bar is 0.4. When the next threshold is 0 or less, the monster is
		// treated as max level: the span from the previous level is used and the text becomes MAX.
		int next_lv_to_exp = DataTableUtility.GetExp(monsterInfo.Level + 1, monsterInfo);

		bool max_lv = false;
		if (next_lv_to_exp > 0) {
			now_exp = DataTableUtility.GetExp(monsterInfo.Level, monsterInfo);
		} else {
			// maxLv
			now_exp = DataTableUtility.GetExp(monsterInfo.Level - 1, monsterInfo);
			next_lv_to_exp = DataTableUtility.GetExp(monsterInfo.Level, monsterInfo);
			max_lv = true;
		}
		
		int next_total_exp = next_lv_to_exp - now_exp;
		int now_total_exp = monsterInfo.Exp - now_exp;
		float progress = now_total_exp / (float)next_total_exp;
		
		if (max_lv) {
			if (synthesisResult == 2) {
				this.exp.Text = StaticMessage.GetMessage("$_SYNTHESIS_BIG_SUCCESS") + " MAX";
			} else {
                this.exp.Text = "MAX";
			}
		} else if (synthesisResult == 2) {
				this.exp.Text = StaticMessage.GetMessage("$_SYNTHESIS_BIG_SUCCESS") + " " + 
					now_total_exp.ToString("#,0") + "/" + next_total_exp.ToString("#,0");
		} else {
			this.exp.Text = now_total_exp.ToString ("#,0") + "/" + next_total_exp.ToString ("#,0");
		}
		// The clamp keeps the bar between 0 and 1 even when Exp lies outside the computed span.
		this.expBar.Value = UnityEngine.Mathf.Clamp(progress, 0f, 1f);

		// スキルTabs
		SetupSkillTabs(monsterInfo.SkillId, monsterInfo.SkillLevel, prev_param != null ? prev_param.skillLevel : 0, monsterInfo.LeaderSkillId, monsterInfo.EnemySkillId); 

		// Favorites
		bool contains_my_monster = false;
		// The favorite toggle is enabled only for monsters in the player's own list, and its state
		// mirrors MonsterFavoriteUtility.
		var dic = PlayerDataUtility.PlayerData.PlayerMyMonster.MyMonsterInfoList;
		contains_my_monster = dic.ContainsKey (monsterInfo.Uid);
		if (contains_my_monster) {
			favoriteButton.controlIsEnabled = true;
			if (MonsterFavoriteUtility.Contains (monsterInfo.Uid)) {
				favoriteButton.SetToggleState ("On");
			} else {
				favoriteButton.SetToggleState ("Off");
			}
		} else {
			favoriteButton.controlIsEnabled = false;
		}
	}

	/// <summary>
	/// Fills the catalog layout from a raw data row, showing level 1 out of the max level, base
	/// attack and HP, and a skill at level 1. Favorites are always disabled here, since no owned
	/// monster exists.
	/// </summary>
	private void SetupDialog(DataMonsterRow row)
	{
		if (row.book_id > 0) {
			this.bookNo.Text = row.book_id.ToString();
		} else {
			this.bookNo.Text = "---";
		}
		this.monsterName.Text = MonsterViewName.Name(row);
		this.attribute.Text = MonsterViewName.Attribute(row.attribute);
		this.cost.Text = row.cost.ToString("#,0");
		this.species.Text = MonsterViewName.Species(row.assortment);
		this.icon.SetVisible(row.attribute, true);
		
		this.attackPtBook.Text = row.first_attack.ToString("#,0");
		this.attackTurnBook.Text = row.attack_count.ToString("#,0");
		this.growTypeBook.Text = MonsterViewName.GrowType(row.grow_type);
		this.hpBook.Text = row.first_hp.ToString("#,0");
		
		int level_max = DataTableUtility.GetMaxLevel(row.rarity, row.grow_type);
		this.levelBook.Text = string.Format("{0}/{1}", 1, level_max);
		
		// スキルTabs
		SetupSkillTabs(row.skill_id, 1, 0, row.leader_skill_id, row.enemy_skill_id); 

		// 進化ボーナスモンスター
		hasBonusMonster = HasEvolutionBonus(row.id);

		// 進化後モンスター
		string image_after_path = null;
		if (hasBonusMonster) {
			this.changeButton.Hide(false);
		} else {
			image_after_path = GetMonsterImageAfter(row.id, row.rarity);
			this.changeButton.Hide(image_after_path == null);
		}

		// 進化前モンスター
		SetupSymbols(row.show_size, row.rarity, row.attribute, row.assortment, row.image, image_after_path);

		favoriteButton.controlIsEnabled = false;
	}

	/// <summary>
	/// Starts the texture load first, so the images appear only after the coroutine finishes, while
	/// rarity and colors apply at once. rarity is used directly as an index into rarityObj, and
	/// that entry must not be null. Null entries elsewhere in the array are skipped when
	/// deactivating.
	/// </summary>
	private void SetupSymbols(int size, int rarity, int attribute, int species, string image, string imageAfter)
	{
		StartCoroutine(SetupSymplesInside(image, imageAfter));

		if (!string.IsNullOrEmpty (imageAfter)) {
			hasImageAfter = true;
		} else {
			hasImageAfter = false;
		}

		foreach (var obj in rarityObj) {
			if (obj != null) {
				obj.SetActive(false);
			}
		}
		rarityObj[rarity].SetActive(true);

		foreach (var kazari in this.bg_kazari) {
			kazari.SetColor(this.windowColor[attribute]);
		}

		foreach (var kazari_add in this.bg_kazari_add) {
			kazari_add.SetColor(this.windowKazariAddColor[attribute]);
		}

		foreach (var bg in this.bg_base) {
			bg.SetColor(this.windowBgColor[attribute]);
		}

		foreach (var line in this.bg_line) {
			line.SetColor(this.windowColor[attribute]);
		}
	}

	/// <summary>
	/// Loads the non-empty image names in one TextureManager batch and waits for it. Each sprite is
	/// assigned only after loading, and an empty name leaves that sprite unchanged.
	/// </summary>
	private IEnumerator SetupSymplesInside(string image, string imageAfter)
	{
		this.monsterImages.Clear();
		if (!string.IsNullOrEmpty(image)) {
			this.monsterImages.Add(image);
		}
		if (!string.IsNullOrEmpty(imageAfter)) {
			this.monsterImages.Add (imageAfter);
		}

		yield return StartCoroutine(TextureManager.Instance.Load (TextureManager.TextureType.MONSTER, this.monsterImages));

		if (!string.IsNullOrEmpty(image)) {
			SetupSimpleSprite (monsterImage, image);
		}
		if (!string.IsNullOrEmpty(imageAfter)) {
			SetupSimpleSprite (monsterImageAfter, imageAfter);
		}
	}

	/// <summary>
	/// Sizes the sprite to the texture's pixel dimensions and shifts it up by half the texture
	/// height. When the texture is missing, the sprite keeps whatever it showed before.
	/// </summary>
	private void SetupSimpleSprite(SimpleSprite simpleSprite, string image)
	{
		UnityEngine.Texture2D tex = TextureManager.Instance.GetTexture(image);
		if (tex != null) {
			simpleSprite.renderer.material.mainTexture = tex;
			simpleSprite.Setup(tex.width, tex.height, new UnityEngine.Vector2(0f, tex.height), new UnityEngine.Vector2(tex.width, tex.height));
			simpleSprite.SetOffset(new UnityEngine.Vector3 (0f, tex.height * 0.5f, 0f));
		}
	}

	/// <summary>
	/// Enabling the buttons also pushes this dialog as the back-button handler. The matching pop
	/// happens in SetAllButtonStatus(false) on close.
	/// </summary>
	private void ShowDialog()
	{
		this.panel.BringIn();
		this.fader.SendMessage("FadeOut");

		SetAllButtonStatus (true);

		this.Opened = true;
	}

	/// <summary>
	/// Disables the buttons and sets busy before the callback, so repeated taps during the dismiss
	/// are ignored. The callback runs before the panel starts dismissing.
	/// </summary>
	private void OnLeaderButton()
	{
		if (isBusy) {
			return;
		}

		SetAllButtonStatus (false);

		if (this.responseParam.LeaderButtonCallback != null) {
			this.responseParam.LeaderButtonCallback();
		}
		
		this.panel.Dismiss();
		this.fader.SendMessage("FadeIn");

		this.Opened = false;
	}

	private void OnCloseButton()
	{
		if (isBusy) {
			return;
		}

		SetAllButtonStatus (false);
		
		if (this.responseParam.CloseButtonCallback != null) {
			this.responseParam.CloseButtonCallback();
		}
		
		this.panel.Dismiss();
		this.fader.SendMessage("FadeIn");

		this.Opened = false;
	}

	/// <summary>
	/// Flips between the base image and the evolved image, or the question sprite; the change
	/// button's label follows the current state.
	/// </summary>
	private void OnChangeButton()
	{
		monsterImageAfterOn = !monsterImageAfterOn;
		ChangeMonsterImage (monsterImageAfterOn);
	}

	/// <summary>
	/// Ignored while the panel is animating. The toggle's current frame decides the action: frame 0
	/// removes the favorite and frame 1 adds it. This needs MyMonsterInfo, which only the Monster
	/// layout sets; the catalog layout disables this control.
	/// </summary>
	private void OnFavoriteButton()
	{
		if (this.panel.IsTransitioning) {
			return;
		}

		if (favoriteButton.CurAnimIndex == 0) {
			// marked off
			if (responseParam != null) {
				MonsterFavoriteUtility.Remove(responseParam.MyMonsterInfo.Uid);
			}
		} else if (favoriteButton.CurAnimIndex == 1) {
			// marked on
			if (responseParam != null) {
				MonsterFavoriteUtility.Add(responseParam.MyMonsterInfo.Uid);
			}
		}
	}

	/// <summary>
	/// Runs the back callback first, then the normal close path, so the close callback also runs.
	/// While busy, only the back callback runs, because OnCloseButton returns early.
	/// </summary>
	public void OnBackButton()
	{
		if (responseParam.BackButtonCallback != null) {
			responseParam.BackButtonCallback();
		}

		OnCloseButton ();
	}

	public void OnAttributeButton()
	{
		AttributeHelpPage.Open (delegate {
			// コールバック動作なしにする
			return;
		});
	}

	// Button
	public void CloseButtonDisable()
	{
		foreach (var button in closeButton) {
			button.collider.enabled = false;
		}
	}

	/// <summary>
	/// Pairs collider state with the back-handler stack and the busy flag. Calls must alternate,
	/// since each true pushes this dialog and each false pops it.
	/// </summary>
	public void SetAllButtonStatus(bool buttonOn)
	{
		foreach (var button in buttons) {
			button.collider.enabled = buttonOn;
		}

		if (buttonOn) {
			ResidentModule.Instance.PushHandler(this);
			isBusy = false;
		} else {
			ResidentModule.Instance.PopHandler(this);
			isBusy = true;
		}
	}

	/// <summary>
	/// With imageAfterOn false, only the base image shows. With imageAfterOn true, the base image
	/// is hidden and either the question sprite (bonus monster) or the evolved image is shown.
	/// </summary>
	private void ChangeMonsterImage(bool imageAfterOn)
	{
		if (imageAfterOn) {
			monsterImage.Hide(true);

			if (hasBonusMonster) {
				monsterQuestion.Hide(false);
				monsterImageAfter.Hide(true);
			} else {
				monsterQuestion.Hide(true);
				monsterImageAfter.Hide(false);
			}

			this.changeButton.Text = StaticMessage.GetMessage("$_GACHA_MONSTER_EVOLUTION_AFTER");
		} else {
			monsterImage.Hide(false);
			monsterQuestion.Hide(true);
			monsterImageAfter.Hide(true);
			
			this.changeButton.Text = StaticMessage.GetMessage("$_GACHA_MONSTER_EVOLUTION_BEFORE");
		}
	}

	// Material Unload関連
	private void RevertMonsterImageMaterial()
	{
		TextureManager.Instance.Release (monsterImage);
		if (hasImageAfter) {
				TextureManager.Instance.Release (monsterImageAfter);
		}
	}

	/// <summary>
	/// Returns true when an evolution row exists and any of its four bonus monster ids is positive.
	/// </summary>
	private bool HasEvolutionBonus(int base_monster_id)
	{
		var evolution_data = DataTableUtility.GetEvolutionData (base_monster_id);
		if (evolution_data != null) {
			if (evolution_data.bonus_monster_id_0 > 0 || 
				evolution_data.bonus_monster_id_1 > 0 ||
				evolution_data.bonus_monster_id_2 > 0 ||
				evolution_data.bonus_monster_id_3 > 0) {
				return true; 
			}
		}

		return false;
	}

	/// <summary>
	/// Rarities 2, 4, 6, 8, 10, 12 and 14 return null without any lookup. Any other rarity returns
	/// the image name of the evolved monster, or null when the evolution row or the evolved
	/// monster's row is missing.
	/// </summary>
	private string GetMonsterImageAfter(int base_monster_id, int rarity)
	{
		switch (rarity) {
		case 2:
		case 4:
		case 6:
		case 8:
		case 10:
		case 12:
		case 14:
			return null;
		default:
			// 進化後モンスターの画像
			var evolution_data = DataTableUtility.GetEvolutionData (base_monster_id);
			if (evolution_data != null) {
				var mons = DataTableUtility.GetMonsterData (evolution_data.evolution_monster_id);
				if (mons != null) {
					return mons.image;
				}
			}
			break;
		}

		return null;
	}

	/// <summary>
	/// The enemy tab exists only after a setup with PvP enabled and enemy skill data found.
	/// </summary>
	public void SelectEnemySkillTab()
	{
		enemySkillTab.OnTap();
	}

	/// <summary>
	/// Marks exactly the given tab as selected; passing null or a tab not in the list deselects all
	/// of them.
	/// </summary>
	public void SetSelectedSkillTab(MonsterSkillTab selectedTab)
	{
		foreach (MonsterSkillTab tab in this.skillTabList) {
			tab.SetSelected(tab == selectedTab);
		}
	}

	// スキルタブ
	private MonsterSkillTab CreateSkillTab(string label)
	{
		UnityEngine.GameObject go = UnityEngine.Object.Instantiate(this.skillTabPrefab) as UnityEngine.GameObject;
		go.transform.parent = this.skillTabs.transform;
		go.transform.localPosition = UnityEngine.Vector3.zero;
		
		MonsterSkillTab tab = go.GetComponentInChildren<MonsterSkillTab>();
		tab.labelSprite.Text = StaticMessage.GetMessage(label);

		return tab;
	}

	private void SetupSkillTab(MonsterSkillTab tab, string name, string description)
	{
		tab.Setup(this, name, description);
		tab.transform.localScale = UnityEngine.Vector3.one;
		skillTabList.Add(tab);
	}

	/// <summary>
	/// Tabs from the last setup are hidden by scaling them to zero, then re-added in the order
	/// skill, enemy skill (only when PvP is enabled), leader skill. Each tab is added only when its
	/// data row exists. SetupSkillTab restores the scale of every tab it adds.
	/// </summary>
	private void SetupSkillTabs(int skillId, int level, int levelPrev, int leaderSkillId, int enemySkillId)
	{
		// すべてのスキル情報をクローズする
		foreach (MonsterSkillTab tab in this.skillTabList) {
			tab.transform.localScale = UnityEngine.Vector3.zero;
		}

		this.skillTabList.Clear();

		// スキル
		DataSkillRow data = DataTableUtility.GetSkillData(skillId);
		if (data != null) {
			if (this.skillTab == null) {
				this.skillTab = CreateSkillTab("$_SKILL");
			}
			SetupSkillTab(this.skillTab, data.name_ja, data.info_text);
			this.skillTab.SetupLevel(level, levelPrev);
		}

		// エネミースキル
		if (PlayerDataUtility.PlayerParameter.IsPvpEnable) {
			DataEnemySkillRow enemyData = DataTableUtility.GetEnemySkillData(enemySkillId);
			if (enemyData != null) {
				if (this.enemySkillTab == null) {
					this.enemySkillTab = CreateSkillTab("$_ENEMY_SKILL");
				}
				SetupSkillTab(enemySkillTab, enemyData.name, enemyData.info_text);
			}
		}

		// リーダースキル
		DataLeaderSkillRow leaderData = DataTableUtility.GetLeaderSkillData(leaderSkillId);
		if (leaderData != null) {
			if (this.leaderSkillTab == null) {
				this.leaderSkillTab = CreateSkillTab("$_LEADER_SKILL");
			}
			SetupSkillTab(leaderSkillTab, leaderData.name, leaderData.info_text);
		}

		// 表示
		int num = this.skillTabList.Count;
		if (num > 0) {
			for (int i = 1; i < num; i++) {
				this.skillTabList[i].transform.localPosition = new UnityEngine.Vector3(i * 186.5f, 0.0f, 0.0f);
			}
			SetSelectedSkillTab(this.skillTabList[0]);
		}
	}

	public void SetSkillName(string name)
	{
		foreach (var skill_name in this.skillName) {
			skill_name.Text = name;
		}
	}

	/// <summary>
	/// Goes through the normal close path, so callbacks run and the busy check applies; does
	/// nothing if the dialog is not open.
	/// </summary>
	public void Close()
	{
		if (this.Opened) {
			this.OnCloseButton();
		}
	}
}
