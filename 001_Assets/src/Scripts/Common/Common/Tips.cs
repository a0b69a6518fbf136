/*
 * Shows a loading screen with a blinking now-loading sprite and tips read from the tip table.
 * Start sorts table rows into one list per known display type, then closes the panel; Open
 * shuffles that type's tips into a random order, shows the first and centres the panel, and each
 * button press shows the next one. Close parks the panel at the standby position at zero scale,
 * while Update keeps the blink running throughout.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class Tips : MonoBehaviour
{
	// 表示タイプ
	public class TipsType
	{
		public const int None					= 1;	// 表示なし
		public const int Menu					= 2;	// メニュー関係
		public const int ToMission				= 3;	// 一人ミッション出撃準備
		public const int MissionSuccess			= 4;	// 一人ミッションが成功した時
		public const int MissionFailure			= 5;	// 一人ミッションが失敗した時

		public const int Etc					= 6;	// その他
		public const int TutorialFinish			= 7;	// チュートリアル以降
		public const int InRaid					= 8;	// フィンガーフードバトル中

		public const int RaidSuccess			= 10;	// フィンガーフードバトルに成功した時
		public const int RaidFailure			= 9;	// フィンガーフードバトルに失敗した時
		public const int ToMissionFever			= 11;	// フィーバーミッション出撃準備
		public const int MissionSuccessFever	= 12;	// フィーバーミッションが成功した時
		public const int ToPartyMission			= 13;	// VS出撃準備
		public const int PartySuccess			= 14;	// VS成功した時
		public const int PartyFailure			= 15;	// VS失敗した時
	}


	// 画面内の描画物
	public SpriteText message;				// アドバイス文
	public GameObject panel;				// 背景パネル
	public GameObject[] hiddenParts;		// 表示なしのときに隠す表示
	public GameObject[] optionalParts;		// 条件で表示する表示
	public SimpleAtlasSprite nowloading;	// Now Loading 表示

	// アドバイス文保管用変数（ゲーム開始時に全部分類する）
	private int tipsType;									// 文を表示する状態
	private Dictionary<int, List<DataTipRow>> messageDict;	// タイプごとの文の保管場所
	private int[] messageIndexes;							// タイプごとのランダムテーブル
	private int messageCurrent;								// 次の文位置の保管先

	// 文字列表示制御
	private float dispTimer;				// 表示制御用タイマー
	private const float DispInterval = 0.6f;	// 点滅表示の間隔
	private const float UndispInterval = 0.3f;	// 非表示の間隔


	//--------------------------------------------
	private static Tips instance = null;

	/// <summary>
	/// Found by searching the scene on first use and then cached; the object survives scene loads
	/// through DontDestroyOnLoad in Awake.
	/// </summary>
	public static Tips Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(Tips)) as Tips;
			}
			return instance;
		}
	}

	//--------------------------------------------
	/**
	 * 初期化時
	 */
	private void Awake()
	{
		DontDestroyOnLoad(this);
	}

	//--------------------------------------------
	/**
	 * ゲーム開始時
	 */
	private void Start()
	{
		// 保存場所を用意する
		int[] types = { TipsType.Menu,
						TipsType.ToMission,
						TipsType.MissionSuccess,
						TipsType.MissionFailure,
						TipsType.Etc,
						TipsType.InRaid,
						TipsType.RaidSuccess,
						TipsType.RaidFailure,
						TipsType.TutorialFinish,
						TipsType.ToMissionFever,
						TipsType.MissionSuccessFever,
						TipsType.ToPartyMission,
						TipsType.PartySuccess,
						TipsType.PartyFailure
		};
		messageDict = new Dictionary<int, List<DataTipRow>>();
		foreach(int type in types)
		{
			messageDict.Add(type, new List<DataTipRow>());
		}

		//  保存場所にアドバイス文を分配する
		foreach(DataTipRow row in DataTipTable.Data)
		{
			// Rows whose type is not in the list above, such as None, are dropped.
			if (messageDict.ContainsKey(row.disp_type))
			{
				messageDict[row.disp_type].Add(row);
			}
		}

		Close();
	}

	//--------------------------------------------
	/**
	 * 毎フレーム処理
	 */
	private void Update()
	{
		// Blink cycle: the sprite stays visible for 0.6 s and hidden for 0.3 s; Open restarts it
		// in the visible phase.
		dispTimer -= Time.deltaTime;
		dispTimer = Mathf.Max(dispTimer, 0);

		if(dispTimer <= 0)
		{
			if(nowloading.IsHidden())
			{
				nowloading.Hide(false);
				dispTimer = DispInterval;
			}
			else
			{
				nowloading.Hide(true);
				dispTimer = UndispInterval;
			}
		}
	}
	
	//--------------------------------------------
	/**
	 * 表示
	 */
	public void Open(int type)
	{
		tipsType = type;
		CreateMessageIndexes(tipsType);
		SetMessage(tipsType);

		// 中央表示
		panel.transform.localPosition = Vector3.zero;
		panel.transform.localScale    = Vector3.one;

		// None hides the parts in hiddenParts and sets no tip text, as it has no list;
		// optionalParts follow the PlayerPrefs setting only when something is shown.
		bool show = (type != TipsType.None);
		foreach (GameObject parts in hiddenParts)
		{
			parts.SetActive(show);
		}

		if (show)
		{
			bool active = (PlayerPrefs.GetInt(PlayerPrefsManager.LilyEnabled, PlayerPrefsManager.On) == PlayerPrefsManager.On);
			foreach(GameObject parts in optionalParts)
			{
				parts.SetActive(active);
			}
		}

		// スケジュール作成
		nowloading.Hide(false);
		dispTimer = DispInterval;
	}
	
	//--------------------------------------------
	/**
	 * 非表示
	 */
	public void Close()
	{
		// 描画しない位置に移動する
		panel.transform.localPosition = MenuVector.standbyPos;
		panel.transform.localScale    = Vector3.zero;
	}

	//--------------------------------------------
	/**
	 * ガイド文を設定する
	 */
	private void SetMessage(int type)
	{
		if(messageIndexes != null)
		{
			// あふれている場合は戻す
			if(messageIndexes.Length <= messageCurrent)
			{
				messageCurrent = 0;
			}

			// ランダムの順で表示する
			int index = messageIndexes[messageCurrent++];
			message.Text = messageDict[type][index].desc;
		}
	}

	// ボタンが押された
	private void OnButton()
	{
		if (messageDict.ContainsKey(tipsType))
		{
			SetMessage(tipsType);
		}
	}

	// 指定のタイプにあるガイド文章をランダムに表示する順序を作る
	private void CreateMessageIndexes(int type)
	{
		// 記録の格納場所
		messageIndexes = null;
		messageCurrent = 0;

		// 指定の表示タイプがあるかをチェックする
		if (messageDict.ContainsKey(type) && messageDict[type].Count > 0)
		{
			messageIndexes = new int[messageDict[type].Count];
			for(int i = 0; i < messageIndexes.Length; ++i)
			{
				messageIndexes[i] = i;
			}

			// Fisher-Yates shuffle
			System.Random rng = new System.Random();
			int n = messageIndexes.Length;
			while (n > 1)
			{
				n--;
				int k = rng.Next(n + 1);
				int value = messageIndexes[k];
				messageIndexes[k] = messageIndexes[n];
				messageIndexes[n] = value;
			}
		}
	}
}
