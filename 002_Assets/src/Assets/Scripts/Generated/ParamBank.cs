////////////////////////////////////////
// ParamBank.cs
// パラメータバンク

using System.Collections;

/// <summary>
/// Process-wide string-keyed store for handing values from one screen to the next. Nothing is
/// scoped per screen, so keys must not collide.
/// </summary>
public class ParamBank {
	// パラメータキーを格納するクラス
  // これらをちゃんと設定しないと動かない
  public class Key { 
      /// <summary>
      /// The stored string, not the field name, is the key, so raw-string access must match it.
      /// UpdateFriends, for one, is "ForceUpdateFriends".
      /// </summary>
      public static readonly string SpecialMission = "specialMission";
      public static readonly string RaidMission = "raidEvent";

      // 前のページでマジックボタンを押してから戻ったフラグ
      public static readonly string MagicalGachaReset = "MagicalGachaReset";

      // ガチャデータへの要求が２つ同時に来た時の処理
      public static readonly string GachaPanelInfo = "GachaPanelInfo"; // ガチャが取得したパネル情報
      public static readonly string GachaMonsterListInfo = "GachaMonsterListInfo"; // ガチャが取得したモンスターリスト情報

      // 次画面でバックボタンを押した時に共に戻る
      public static readonly string MenuBringInBack = "menuBringInBack"; 
      public static readonly string MenuDismissBack = "menuDismissBack"; // 次画面でバックボタンを押した時に指定画面でバック処理を実行しない

      // ガチャページを常に最新に
      public static readonly string GachaListLatest = "GachaListLatest"; 

      // 推薦されたクイズの回答等に必要な情報
      public static readonly string QuizSetId = "quizSetId"; 

			public static readonly string UpdateFriends = "ForceUpdateFriends";
			
			// ミッション選択メニューを表示する
			public static readonly string SelectMissionDirectly = "SelectMissionDirectly"; 
			
			// ミッションのメニューで選ばれているミッションを保持
			public static readonly string SelectNormalMission = "SelectedNormalMission";
			public static readonly string SelectRaidMission = "SelectedRaidBoss";
			public static readonly string SelectPvpMission = "SelectedPvpMission";
			public static readonly string SelectPartyMission = "SelectedPartyMission";
			
			// バックボタンを押したときに戻る予定のミッションメニューを設定する
			public static readonly string TransitMissionSelectMenu = "TransitMissionSelectMenu";
			
			// チームスロット画面からモンスター選択画面に遷移した場合
			public static readonly string ReturnFromTeamSelect = "ReturnFromTeamSelect";
			
			// PvPキャンセル時のパラメータ退避用キー
			public static readonly string UpdateEmergencyListItem = "UpdateEmergencyListItem";
			
			// チュートリアルの属性説明画像の表示フラグ
			// ・戦闘画面では true
			// ・メニューではfalseになり、フィールドには一切居ない
			public static readonly string DescribeAttribute			= "NeedTutorialAttribute";
			public static readonly string DescribeAttributeInMenu	= "NeedTutorialAttributeInMenu";
			
			// 通常メッション1章1クエストをクリアした際に説明文用の値を保持 
			public static readonly string ClearLatestNormalMission = "ClearLatestNormalMission"; 

			// バックボタン時の戻り先に応じた値を受け取る！
			public static readonly string RetrieveParamBankInBackButton = "RetrieveParamBankInBackButton"; 
      } 

	static public readonly object Signal = new object();

	/// <summary>
	/// The Hashtable indexer returns null for a missing key, which Retrieve and Peek treat the same
	/// as a stored null.
	/// </summary>
	private static Hashtable table = new Hashtable();
	/// <summary>
	/// Hands out the live table; writes through it bypass Put.
	/// </summary>
	public static Hashtable Repositories{ 
		get { 
			return table;
		}
	}

	/// <summary>
	/// パラメータを保存する
	/// value to save.
	/// </summary>
	/// <param name="specifier">Specifier.</param>
	/// <param name="val">Value.</param>
	public static void Put(string specifier, object val) {
		// Overwrites any earlier value. Storing null makes later reads return their default.
		table[specifier] = val;
	}
	/// <summary>
	/// 保存されているパラメータを返す
	/// value to restore.
	/// </summary>
	/// <returns>The retrieve.</returns>
	/// <param name="specifier">Specifier.</param>
	/// <param name="defaultVal">Default value (if the value is undefined, use default value)</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T Retrieve<T>(string specifier, T defaultVal = default(T)) {
		object obj = table[specifier];
		if( obj == null ){
			return defaultVal;
		} else {
			// The entry is cleared before the type check, so a value read with the wrong T is lost
			// and the default returned. The key itself stays, with a null value.
			table[specifier] = null;
			// Exact runtime type only: a stored int read as long, object or an interface gives the
			// default.
			if( obj.GetType() == typeof(T) ) {
				return (T)obj;
				
			} else {
				return defaultVal;
			}
		} 
	}

	/// <summary>
	/// 保存されているパラメータを返す
	/// value to retrieve.
	/// </summary>
	/// <returns>The peek.</returns>
	/// <param name="specifier">Specifier.</param>
	/// <param name="defaultVal">Default value.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T Peek<T>(string specifier, T defaultVal = default(T)) {
		object obj = table[specifier];
		if( obj == null ){
			return defaultVal;
		} else {
			// Same exact-type rule as Retrieve, but the entry is left in place.
			if( obj.GetType() == typeof(T) ) {
				return (T)obj;
			} else {
				return defaultVal;
			}
		} 
	}
}
