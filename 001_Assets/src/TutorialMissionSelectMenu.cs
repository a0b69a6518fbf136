/*
 * Builds the tutorial's single-entry mission list from the tutorial data tables. SetupFirst and
 * SetupSecond differ only in mission row and generate count. Setup assembles area and mission
 * message objects from those rows and the last matching enemy row, preloads the background and
 * enemy textures, releases the previous item, then instantiates one list item and adds it to the
 * scroll list. ButtonCollider switches the image-button collider on every item in that list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class TutorialMissionSelectMenu : MonoBehaviour
{
	/// <summary>
	/// Write-only; it affects nothing until Setup has added an item.
	/// </summary>
	public bool ButtonCollider
	{
		set
		{
			ButtonColliderSetting(value);
		}
	}

	public SpriteText areaName = null;
	public SpriteText monsterRatio = null;
	public SpriteText eventDesc = null;
	public UIScrollList scrollList = null;
	public Object missionListItem = null;

	/// <summary>
	/// The item most recently created by Setup, which Release tears down before a new one is added.
	/// </summary>
	private TutorialMissionListItem _listItem = null;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	public IEnumerator SetupFirst()
	{
		// The arguments are row indices into the tutorial tables; enemies are then matched by the
		// mission row's id field.
		yield return StartCoroutine(Setup(0, 1, 1));
	}

	public IEnumerator SetupSecond()
	{
		yield return StartCoroutine(Setup(0, 2, 0));
	}

	// チュートリアルが1バトルしか無いなので、引数だけ変えて使い回し.
	private IEnumerator Setup(int areaId, int missionId, int genNum)
	{
		DataTutorialAreaRow areaData = DataTutorialAreaTable.Data[areaId];

		DataTutorialMissionRow missionData = DataTutorialMissionTable.Data[missionId];
		string missionName = missionData.name_ja;

		areaName.Text = areaData.name_ja;
		monsterRatio.Text = string.Empty;
		eventDesc.Text = string.Empty;

		// Keeps the last enemy row whose mission_id matches, so a later row in table order wins.
		// At least one row must match, because lastEnemy.monster_id is read below.
		DataTutorialEnemyRow lastEnemy = null;
		foreach (DataTutorialEnemyRow ene in DataTutorialEnemyTable.Data)
		{
			if (ene.mission_id == missionData.id)
				lastEnemy = ene;
		}

		MessageAreaInfo areaInfo = new MessageAreaInfo(
			areaData.id,		//エリアID
			areaData.priority,	//表示順
			1,					//制覇ありか(1=あり, 0=なし)
			areaName.Text,		//エリア名
			null,		//ミッションデータ
			0,					//ドロップレア魔箱のdropinfoid
			0,					//音楽Movieのアセットバンドル
			0,					//音楽Objectのアセットバンドル
			missionData.background_image,	//背景Textureのアセットバンドル
			lastEnemy.monster_id,		//Character0のアセットバンドル
			1);					//フィールドで利用するエフェクト

		List<MessageGetMonsterInfo> mons = new List<MessageGetMonsterInfo>();
		List<MessageSpecialEffectInfo> effects = new List<MessageSpecialEffectInfo>();

		MessageMissionInfo missionInfo = new MessageMissionInfo(
			missionData.id,				//ミッションID
			missionData.priority,		//表示順
			missionName,				//ミッション名
			0,							//MissionPoint
			mons,					//mons
			genNum,								//ジェネレートをいくつ出すか 残りのミッションポイント
			0,					//ドロップIDがマイナス：0の時ボス・プラス:対応ドロップインフォID
			0,					//必要ランク
			1,							//制覇するたびにジェネレートを出す
			1,							//発生方法 0:入室時 1:リトライ 2:タッチ 3:回避失敗時 4:バトル終了後
			1,							//更新されているか
			1,							//使用可能か
			0,							//ドロップレア魔箱のdropinfoid
			0,							//BGMのアセットバンドル
			0,					//BGMのアセットバンドル
			effects,	//フィールドエフェクト
			0,							//側面攻撃の判定を無効化することも可
			missionData.background_image,		//背景置き換え
			lastEnemy.monster_id);				//ミッション選択特殊処理

		// 画像キャッシュに背景<ミッション画面用>とキャラクター<ミッション選択リスト用>をロード.
		TextureManager texManager = TextureManager.Instance;
		List<string> texList = new List<string>() { missionData.background_image };
		yield return StartCoroutine(texManager.Load(texList, new List<int> { lastEnemy.monster_id }));

		// Runs before the new item is created, so repeated Setup calls tear down the previous item
		// first.
		Release();

		GameObject obj = Instantiate(missionListItem) as GameObject;
		_listItem = obj.GetComponentInChildren<TutorialMissionListItem>();
		_listItem.Setup(areaInfo, missionInfo);
		scrollList.AddItem(obj);
		// Turned on here; callers switch it off afterwards through ButtonCollider when needed.
		_listItem.ButtonColliderOn();

		yield break;
	}

	private void ButtonColliderSetting(bool on)
	{
		int count = scrollList.Count;
		for (int i = 0;i < count;++i)
		{
			IUIListObject li = scrollList.GetItem(i);
			TutorialMissionListItem item = li.gameObject.GetComponentInChildren<TutorialMissionListItem>();
			item.imageButton.collider.enabled = on;
		}
	}

	public void Release()
	{
		if (_listItem != null)
		{
			_listItem.Release();
			DestroyImmediate(_listItem);
		}
	}

}
