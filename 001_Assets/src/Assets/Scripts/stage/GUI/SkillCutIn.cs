/*
 * Plays skill cut-ins one at a time from a queue. Callers enqueue a SkillCutInParam through
 * StartCutIn. Update then runs a state machine: dequeue and load the monster image, show the
 * cut-in (pausing the game unless NoPause, starting effects, sound, texts, rarity badge and
 * animations), wait for the frame animation's length while fading the backgrounds in, then move
 * the cut-in away, unpause and fire the end callback. IsAnimation reports true from the dequeue
 * until the cut-in returns to Idle. The whole machine stops while MissionGlobal.IsEnable is false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


//スキル発動時のカットイン
public class SkillCutIn : MonoBehaviour 
{
	/// <summary>
	/// Each state lasts at least one frame: Idle → LoadWait → Show → AnimationWait → Hide → Idle.
	/// </summary>
	enum State
	{
		Idle,
		LoadWait,
		Show,
		AnimationWait,
		Hide,
	}

	//背景
	public SimSprite bg1;
	public SimpleSprite bg2;
	public SimpleSprite bgeffect;

	//モンスター絵
	public SimpleSprite enemy;

	//フレーム
	public GameObject front;

	//エフェクト
	public ParticleParent effect;
	
	public SpriteText skillNameText;
	public SpriteText skillDetailText;
	public SpriteText monsterNameText;

	public SimSprite[] rarities;


	//frame
	public SimSprite frameBlue;
	public SimSprite frameRed;

	//キャプション
	public SimSprite captionSkill;
	public SimSprite captionLeaderSkill;
	public SimSprite captionEnemySkill;

	public Texture2D txtBg2Orange;
	public Texture2D txtBg2Purple;
	public Texture2D txtEffectOrange;
	public Texture2D txtEffectPurple;

	//演出時間
	public float FadeInTime = 0.5f;
	/// <summary>
	/// Overwritten in Show with the length of the chosen frame animation clip.
	/// </summary>
	public float VisibleTime = 1.3f;

	//キューイング
	Queue<SkillCutInParam> queue = new Queue<SkillCutInParam>();

	//ステート
	State state;

	//タイマー
	float timer;

	//param
	SkillCutInParam param;

	/// <summary>
	/// bg1 fades in as black, while bg2 and bgeffect fade in as white; only their alpha changes.
	/// </summary>
	Color fadeColor1 = new Color(0, 0, 0, 0);
	Color fadeColor2 = new Color(1, 1, 1, 0);
	Color fadeColor3 = new Color(1, 1, 1, 0);
	float fadeTimer;

	//イメージのロードのため
	bool isDone;


	public void StartCutIn(SkillCutInParam param)
	{
		// Enqueue and dequeue both lock the queue, so callers only add entries and Update pulls
		// one per Idle frame.
		lock (queue)
		{
			queue.Enqueue(param);
		}
	}

	public bool IsAnimation()
	{
		return state != State.Idle;
	}

	void Awake()
	{
		// Keeps the particle effect from starting by itself, so it starts only when the Show state
		// calls StartEffect.
		effect.SetAutoStart(false);
	}

	private Texture2D texture2D;
	void Update() 
	{
		//ポーズ再生時は、自分もストップ
		if (!MissionGlobal.IsEnable)
		{
			return;
		}

		switch(state)
		{
		case State.Idle:
			lock (queue)
			{
				if (queue.Count > 0)
				{
					param = queue.Dequeue();
					// LoadImage never yields before setting isDone, so the load finishes inside
					// this call, and LoadWait sees isDone on the next frame.
					StartCoroutine(LoadImage(param.MonsterImageFile));
					state = State.LoadWait;
				}
			}
			break;
		case State.LoadWait:
			if (isDone)
			{
				// If the load returned null, the enemy sprite keeps whatever texture it already
				// had.
				if (texture2D != null)
				{
					enemy.renderer.material.mainTexture = texture2D;
					// Sizes the sprite to the texture's pixel size, and the offset raises it by
					// half its height.
					enemy.Setup(texture2D.width, texture2D.height, new Vector2(0, texture2D.height), new Vector2(texture2D.width, texture2D.height));
					enemy.SetOffset(new Vector3(0, texture2D.height*0.5f, 0));
				}
				isDone = false;
				texture2D = null;
				state = State.Show;
			}
			break;
		case State.Show:

			// The start callback runs before the game is paused and before anything is shown.
			if (param != null && param.StartCallBack != null)
			{
				param.StartCallBack();
			}

			//スキルカット前でない自動スキルの場合はポーズしない
			if (!param.NoPause)
			{
				MissionGlobal.Main.PauseGame(true);
			}

			effect.StartEffect();

			StartFadeIn();

			MissionGlobal.Stage.SE.Play(SeID.Skill);

			if (param != null)
			{
				//ラベル
				skillNameText.Text = param.SkillName;
				skillDetailText.Text = param.Detail;
				monsterNameText.Text = param.MonsterName;

				//レア度
				SetRarity(param.Rarity);

				//アニメーション
				if (param.CutInTime == SkillCutInParam.CutInTimeDefine.Long)
				{
					enemy.animation.Play("skill_enemy_long");
					front.animation.Play("skill_frame_long");
					bgeffect.animation.Play("skill_bgeffect_long");
					// The wait in AnimationWait follows the clip actually played, so the long and
					// normal variants time themselves.
					VisibleTime = front.animation["skill_frame_long"].length;

				}
				else
				{
					enemy.animation.Play("skill_enemy");
					front.animation.Play("skill_frame");
					bgeffect.animation.Play("skill_bgeffect");
					VisibleTime = front.animation["skill_frame"].length;

				}


				//枠、キャプション、フィルタ
				SetupCaptionAndDialog(param.CutInType);
			}




			state = State.AnimationWait;
			timer = 0;


			//知っている場所(mainGUI以下)なので任せて消せる場所に
			transform.localPosition = new Vector3(0, 0, 0);
			break;
		case State.AnimationWait:
			timer += Time.deltaTime;
			// Fading continues during this wait and stops on its own once FadeInTime has passed.
			if (timer > VisibleTime)
			{
				state = State.Hide;
			}
			UpdateFadeIn();
			break;
		case State.Hide:
			// Moving the cut-in away hides it without deactivating the object.
			transform.localPosition = new Vector3(10000, 10000f, 0);

			//スキルカット前でない自動スキルの場合はポーズしない
			if (!param.NoPause)
			{
				MissionGlobal.Main.PauseGame(false);
			}

			if (param != null && param.EndCallBack != null)
			{
				// The end callback runs after the game is unpaused.
				param.EndCallBack();
			}

			state = State.Idle;
			break;
		}
	}

	void StartFadeIn()
	{
		fadeTimer = 0;
		fadeColor1.a = 0;
		fadeColor2.a = 0;
		fadeColor3.a = 0;

		bg1.SetColor(fadeColor1);
		bg2.SetColor(fadeColor2);
		bgeffect.SetColor(fadeColor3);
	}

	void UpdateFadeIn()
	{
		if (fadeTimer > FadeInTime)
		{
			return;
		}

		fadeTimer += Time.deltaTime;
		// Each alpha rises linearly toward its own ceiling over FadeInTime. For example, with
		// FadeInTime 0.5 and a 0.1 s frame, bg1 gains 0.156, bg2 gains 0.2 and bgeffect gains
		// 0.138, ending near 0.78, 1.0 and 0.69.
		fadeColor1.a += 0.78f / FadeInTime * Time.deltaTime;
		bg1.SetColor(fadeColor1);

		fadeColor2.a += 1.0f / FadeInTime * Time.deltaTime;
		bg2.SetColor(fadeColor2);

		fadeColor3.a += 0.69f / FadeInTime * Time.deltaTime;
		bgeffect.SetColor(fadeColor3);
	}


	void SetRarity(int rarity)
	{
		string id = string.Empty;

		// Maps the rarity code to a sprite object name.
		switch (rarity)
		{
		case 13:
			id = "rarity_god_rare";
			break;
		case 14:
			id = "rarity_god_rare_plus";
			break;
		case 3:
			id = "rarity_great";
			break;
		case 4:
			id = "rarity_great_plus";
			break;
		case 11:
			id = "rarity_legend_rare";
			break;
		case 12:
			id = "rarity_legend_rare_plus";
			break;
		case 0:
			id = string.Empty;
			break;
		case 1:
			id = "rarity_normal";
			break;
		case 2:
			id = "rarity_normal_plus";
			break;
		case 5:
			id = "rarity_rare";
			break;
		case 6:
			id = "rarity_rare_plus";
			break;
		case 7:
			id = "rarity_super_rare";
			break;
		case 8:
			id = "rarity_super_rare_plus";
			break;
		case 9:
			id = "rarity_ultra_rare";
			break;
		case 10:
			id = "rarity_ultra_rare_plus";
			break;
		}

		// Turns on only the entry whose GameObject name equals the chosen name and turns off every
		// other entry.
		for (int i = 0; i < rarities.Length; ++i)
		{
			if (rarities[i].name.Equals(id))
			{
				rarities[i].gameObject.SetActive(true);
			}
			else
			{
				rarities[i].gameObject.SetActive(false);
			}
		}

	}

	void SetupCaptionAndDialog(SkillCutInParam.CutInTypeDefine t)
	{
		//一応明示的に初期化
		frameBlue.gameObject.SetActive(false);
		frameRed.gameObject.SetActive(false);
		captionSkill.gameObject.SetActive(false);
		captionLeaderSkill.gameObject.SetActive(false);
		captionEnemySkill.gameObject.SetActive(false);

		// Default, Skill and LeaderSkill use the orange textures with the blue frame and differ
		// only in caption. EnemySkill uses the purple textures with the red frame. A value not
		// listed leaves every frame and caption hidden and the textures unchanged.
		switch (t)
		{
			case SkillCutInParam.CutInTypeDefine.Default:
			bg2.renderer.material.mainTexture = txtBg2Orange;
			bgeffect.renderer.material.mainTexture = txtEffectOrange;
			
			frameBlue.gameObject.SetActive(true);
			break;
		case SkillCutInParam.CutInTypeDefine.Skill:
			bg2.renderer.material.mainTexture = txtBg2Orange;
			bgeffect.renderer.material.mainTexture = txtEffectOrange;
			
			frameBlue.gameObject.SetActive(true);
			captionSkill.gameObject.SetActive(true);
			break;
		case SkillCutInParam.CutInTypeDefine.LeaderSkill:
			bg2.renderer.material.mainTexture = txtBg2Orange;
			bgeffect.renderer.material.mainTexture = txtEffectOrange;
			
			frameBlue.gameObject.SetActive(true);
			captionLeaderSkill.gameObject.SetActive(true);
			break;
		case SkillCutInParam.CutInTypeDefine.EnemySkill:
			bg2.renderer.material.mainTexture = txtBg2Purple;
			bgeffect.renderer.material.mainTexture = txtEffectPurple;
			
			frameRed.gameObject.SetActive(true);
			captionEnemySkill.gameObject.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// Loads through the cache manager synchronously. isDone is set whether or not a texture came
	/// back, so LoadWait never waits on a failed load.
	/// </summary>
	IEnumerator LoadImage(string filename)
	{
		//ロードを試してみる
		texture2D = MissionGlobal.CacheManager.Load<Texture2D>(filename);

		//ロードしようと試みた事があれば完了とする処理
		isDone = true;
		yield break;
	}

}


//カットイン設定用パラメータクラス
public class SkillCutInParam
{
	/// <summary>
	/// Chooses the frame, caption and background colours in SetupCaptionAndDialog.
	/// </summary>
	public enum CutInTypeDefine
	{
		Default = 0, //普通
		Skill = 1, //スキル
		LeaderSkill = 2, //リーダスキル
		EnemySkill = 3, //敵スキル
	}

	/// <summary>
	/// Long plays the "_long" animation clips, whose length then sets how long the cut-in stays up.
	/// </summary>
	public enum CutInTimeDefine
	{
		Normal = 0, //普通
		Long = 1, //長い
	}

	public delegate void SkillCutInCallBack();

	public string SkillName;		//スキル名
	public string MonsterName;		//モンスター名
	public string Detail;			//説明、セリフ
	public string MonsterImageFile;	//モンスターの画像ファイル
	public CutInTypeDefine CutInType;		//カットインの種類
	public CutInTimeDefine CutInTime;		//表示する時間
	public int Rarity;				//レア度
	/// <summary>
	/// Called in the Show state before the game is paused.
	/// </summary>
	public SkillCutInCallBack StartCallBack; //初期化時に呼ばれるコールバック
	/// <summary>
	/// Called in the Hide state after the game is unpaused and just before the cut-in goes back to
	/// Idle.
	/// </summary>
	public SkillCutInCallBack EndCallBack; //終了時に呼ばれるコールバック
	/// <summary>
	/// When true, both PauseGame calls are skipped.
	/// </summary>
	public bool NoPause; //このカットインの時はポーズしない
}
