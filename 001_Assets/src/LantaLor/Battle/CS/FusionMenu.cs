/*
 * Plays the result screens for reinforcement fusion, plain evolution and evolution with a bonus
 * monster on one shared panel. A caller starts one of the three Open coroutines. Each one loads
 * monster textures, resets which parts of the panel are visible, fills up to five material icons,
 * moves the panel on screen and then runs the matching direction coroutine. Taps arrive through
 * OnButton, where the skip, banskip and breakFlag fields decide whether a tap is ignored, breaks
 * the jewels or closes the panel. Close hands the stored monster info to the callback once, stops
 * the blinking message and hides the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class FusionMenu : MonoBehaviour
{
	private const int success = 0;
	private const int bigsuccess = 1;
	private const int sizeS = 0;
	private const int sizeM = 1;
	private const int sizeL = 2;
	private const float offsetY512 = -0.3f;
	private const float offsetY1024 = -0.15f;

	public GameObject fader;
	public GameObject panel;
	public GameObject fusion;
	public GameObject evolution;
	public GameObject monsterIconOrigin;
	public GameObject miracle;
	public GameObject[] materialParents;
	public SimpleSprite sourceMonster;
	public GameObject fusionEffects;
	public SimSprite skipButton;
	public GameObject congPanel;
	public SpriteText congText;
	public SimSprite[] fusioncaptions;
	public GameObject levelUp;
	public StartParticle levelUpEffect;
	public GameObject skillLevelUp;
	public StartParticle skillLevelUpEffect;
	public GameObject ExpBarBase;
	public UIProgressBar ExpBar;
	public SimpleSprite fusionTargetMonster;
	public SimSprite evolvecaption;
	public StartParticle evolveEffect;
	public StartParticle effectLight;
	public SimpleSprite evolveTargetMonster;
	public SimSprite[] miraclecaptions;
	public StartParticle[] miracleEffect;
	public StartParticle[] ballEffect;
	public StartParticle circleEffect;
	public GameObject JewelParent;
	public GameObject blueJewel;
	public GameObject redJewel;
	public UIButton BreakButton;
	public EffectJewelBreak breakEffect;
	public GetRareMonster rareEffect;

	private GameObject menuObj;
	private MonsterIcon[] materialMonsters;
	private MonsterIcon targetMonster;
	private MonsterIcon bonusMonster;
	private MessageMonsterInfo monsterinfo;
	/// <summary>
	/// The hidden panel is parked far above the view at y = 10000 and brought to showPos, at z =
	/// -6, when a result is shown.
	/// </summary>
	private Vector3 hidePos = new Vector3(0, 10000, 0);
	private Vector3 showPos = new Vector3(0, 0, -6);
	/// <summary>
	/// skip is set by a closing tap and stops ReinforceDirection at its next level pass.
	/// </summary>
	private bool skip;
	/// <summary>
	/// banskip makes OnButton ignore taps while an evolution caption is still playing or the jewels
	/// are still unbroken.
	/// </summary>
	private bool banskip;
	/// <summary>
	/// Keeps turnOnOffText blinking until Close clears it.
	/// </summary>
	private bool turnOnOffFlag;
	/// <summary>
	/// Rarity of the bonus monster, read in OnBreakButton to decide whether the rare light is
	/// shown.
	/// </summary>
	private int rarity;
	/// <summary>
	/// While set, the next tap breaks the jewels instead of closing the panel.
	/// </summary>
	private bool breakFlag;
	private GetRareMonster rareLight;
	/// <summary>
	/// Receives monsterinfo in Close and is cleared afterwards, so it fires at most once per open.
	/// </summary>
	private System.Action<MessageMonsterInfo> Callback;

	public static FusionMenu Instance
	{
		get
		{
			// Searches the scene on every access instead of caching the result, so it yields null
			// when no FusionMenu exists.
			return FindObjectOfType(typeof(FusionMenu)) as FusionMenu;
		}
	}

	private void Start()
	{
		panel.transform.localPosition = hidePos;
		// There are always five material slots; each Open method fills only as many as the
		// materials list holds and hides the rest, so materials past the fifth are not shown.
		materialMonsters = new MonsterIcon[5];
		for (int i = 0; i < 5; ++i)
		{
			GameObject iconObj = (GameObject)Instantiate(monsterIconOrigin);
			materialMonsters[i] = iconObj.GetComponent<MonsterIcon>();
			materialMonsters[i].transform.parent = materialParents[i].transform;
			materialMonsters[i].transform.localPosition = new Vector3(0, 0, 0);
			GameObjectUtility.SetLayerRecursively(materialMonsters[i].transform, LayerMask.NameToLayer("OverwrapGUI2"));
		}
		GameObject targetObj = (GameObject)Instantiate(monsterIconOrigin);
		targetMonster = targetObj.GetComponent<MonsterIcon>();
		// The target and bonus icons sit under the jewels' parents, so OnBreakButton can move them
		// onto the jewel positions.
		targetMonster.transform.parent = blueJewel.transform.parent.transform;
		targetMonster.transform.localPosition = Vector3.zero;
		GameObjectUtility.SetLayerRecursively(targetMonster.transform, LayerMask.NameToLayer("OverwrapGUI2"));
		GameObject bonusObj = (GameObject)Instantiate(monsterIconOrigin);
		bonusMonster = bonusObj.GetComponent<MonsterIcon>();
		bonusMonster.transform.parent = redJewel.transform.parent.transform;
		bonusMonster.transform.localPosition = Vector3.zero;
		GameObjectUtility.SetLayerRecursively(bonusMonster.transform, LayerMask.NameToLayer("OverwrapGUI2"));
		// The panel stays inactive until an Open method activates it.
		panel.SetActive(false);
	}

	private void Update()
	{

	}


	private void OnButton()
	{
		// In the bonus evolution, the first tap after MiracleDirection sets breakFlag reveals both
		// monsters, and the message starts blinking after a 1 second delay.
		if (breakFlag)
		{
			BreakButton.animation.Play();
			breakFlag = false;
			OnBreakButton();
			StartCoroutine(turnOnOffText(congText.gameObject, true));
		}
		else
		{
			// With banskip clear, a tap stops sound effects 9 and 19 and removes the rare light if
			// one was made. It then closes the panel, and setting skip also halts
			// ReinforceDirection.
			if (banskip) return;
			SeHandler.Instance.Stop(9);
			SeHandler.Instance.Stop(19);
			if (rareLight != null)
			{
				rareLight.DestroyEffect();
			}
			skip = true;
			Close();
		}
	}

	public IEnumerator OpenSynthesis(List<int> materials, MessageMonsterInfo newinfo, MonsterInfo oldinfo, int synthesisResult, bool skillLevelUpFlag, System.Action<MessageMonsterInfo> callback)
	{
		// Both textures load before any panel state changes. If a load does not finish, that
		// sprite keeps its previous texture and the rest still runs.
		DataMonsterRow oldrow = DataTableUtility.GetMonsterData(oldinfo.Id);
		{
			AssetLoader loader = AssetLoader.Create();
			yield return StartCoroutine(loader.Load<Texture2D>(loader.monsterAssetPath + oldrow.image));
			if (loader.isDone)
			{
				Texture2D tex = loader.Obj as Texture2D;
				sourceMonster.renderer.material.mainTexture = loader.Obj as Texture2D;
				sourceMonster.Setup((float)tex.width, (float)tex.height, new Vector2(0, (float)tex.height), new Vector2((float)tex.width, (float)tex.height));
			}
		}
		DataMonsterRow newrow = DataTableUtility.GetMonsterData(newinfo.MonsterId);
		{
			AssetLoader loader = AssetLoader.Create();
			yield return StartCoroutine(loader.Load<Texture2D>(loader.monsterAssetPath + newrow.image));
			if (loader.isDone)
			{
				Texture2D tex = loader.Obj as Texture2D;
				fusionTargetMonster.renderer.material.mainTexture = tex;
				fusionTargetMonster.Setup((float)tex.width, (float)tex.height, new Vector2(0, (float)tex.height), new Vector2((float)tex.width, (float)tex.height));
			}
		}
		Callback = callback;
		skip = false;
		// banskip is cleared at once, so a reinforcement result can be closed at any point.
		banskip = false;
		panel.SetActive(true);
		evolution.SetActive(false);
		miracle.SetActive(false);
		fusion.SetActive(true);
		levelUp.SetActive(false);
		skipButton.gameObject.SetActive(true);
		skillLevelUp.gameObject.SetActive(false);
		ExpBarBase.gameObject.SetActive(false);
		foreach (SimSprite cap in fusioncaptions)
		{
			cap.gameObject.SetActive(false);
		}
		congText.gameObject.SetActive(false);
		congPanel.SetActive(false);
		sourceMonster.gameObject.SetActive(true);
		fusionTargetMonster.gameObject.SetActive(true);
		fusionEffects.SetActive(true);
		// synthesisResult is one-based: 1 shows fusioncaptions[0] and 2 shows fusioncaptions[1].
		fusioncaptions[synthesisResult - 1].gameObject.SetActive(true);

		SeHandler.Instance.Play(19);
		sourceMonster.animation.Play();
		fusionTargetMonster.animation.Play();


		for (int i = 0; i < 5; ++i)
		{
			if (i < materials.Count)
			{
				materialMonsters[i].gameObject.SetActive(true);
				DataMonsterRow monsterrow = DataTableUtility.GetMonsterData(materials[i]);
				materialMonsters[i].SetupSelectMenuImages(monsterrow);
			}
			else
			{ materialMonsters[i].gameObject.SetActive(false); }
		}

		monsterinfo = newinfo;
		panel.transform.localPosition = showPos;
		fusion.SendMessage("Play");
		fader.SendMessage("FadeOut");

		// This coroutine ends when the experience animation ends; closing still waits for a tap.
		yield return StartCoroutine(ReinforceDirection(newinfo, oldinfo, skillLevelUpFlag));
	}

	public IEnumerator OpenEvolution(List<int> materials, MessageMonsterInfo newinfo, MonsterInfo oldinfo, System.Action<MessageMonsterInfo> callback)
	{
		DataMonsterRow beforeRow = DataTableUtility.GetMonsterData(oldinfo.Id);
		{
			AssetLoader loader = AssetLoader.Create();
			yield return StartCoroutine(loader.Load<Texture2D>(loader.monsterAssetPath + beforeRow.image));
			if (loader.isDone)
			{
				Texture2D tex = loader.Obj as Texture2D;
				sourceMonster.renderer.material.mainTexture = tex;
				sourceMonster.Setup((float)tex.width, (float)tex.height, new Vector2(0, (float)tex.height), new Vector2((float)tex.width, (float)tex.height));
			}
		}
		DataMonsterRow afterRow = DataTableUtility.GetMonsterData(newinfo.MonsterId);
		{
			AssetLoader loader = AssetLoader.Create();
			yield return StartCoroutine(loader.Load<Texture2D>(loader.monsterAssetPath + afterRow.image));
			if (loader.isDone)
			{
				Texture2D tex = loader.Obj as Texture2D;
				evolveTargetMonster.renderer.material.mainTexture = tex;
				evolveTargetMonster.Setup((float)tex.width, (float)tex.height, new Vector2(0, (float)tex.height), new Vector2((float)tex.width, (float)tex.height));
			}
		}
		skip = false;
		// Taps are ignored until EvolutionDirection sees the caption animation finish.
		banskip = true;
		Callback = callback;
		panel.SetActive(true);
		fusion.SetActive(false);
		miracle.SetActive(false);
		skipButton.gameObject.SetActive(false);
		evolution.SetActive(true);
		fusionTargetMonster.gameObject.SetActive(false);
		congPanel.SetActive(false);

		evolveEffect.DestroyParticle();
		effectLight.DestroyParticle();

		SeHandler.Instance.Play(19);
		sourceMonster.animation.Play();
		evolveTargetMonster.animation.Play();

		for (int i = 0; i < 5; ++i)
		{
			if (i < materials.Count)
			{
				materialMonsters[i].gameObject.SetActive(true);
				DataMonsterRow monsterrow = DataTableUtility.GetMonsterData(materials[i]);
				materialMonsters[i].SetupSelectMenuImages(monsterrow);
			}
			else
			{ materialMonsters[i].gameObject.SetActive(false); }
		}

		// The names of the monster before and after evolution are the message's two format
		// arguments.
		congText.Text = string.Format(StaticMessage.GetMessage("$_NORMAL_EVOLUTION_MESSAGE"), MonsterViewName.Name(beforeRow), MonsterViewName.Name(afterRow));
		panel.transform.localPosition = showPos;
		evolution.SendMessage("Play");
		monsterinfo = newinfo;
		fader.SendMessage("FadeOut");
		yield return StartCoroutine(EvolutionDirection(congText.gameObject));
	}

	public IEnumerator OpenEvolutionWithBonus(List<int> materials, MessageMonsterInfo newinfo, MonsterInfo oldinfo, MessageMonsterInfo bonusinfo, System.Action<MessageMonsterInfo> callback)
	{
		// Only the source texture is loaded here; the evolved and bonus monsters appear as icons
		// behind the jewels.
		DataMonsterRow beforeRow = DataTableUtility.GetMonsterData(oldinfo.Id);
		AssetLoader loader = AssetLoader.Create();
		yield return StartCoroutine(loader.Load<Texture2D>(loader.monsterAssetPath + beforeRow.image));
		if (loader.isDone)
		{
			Texture2D tex = loader.Obj as Texture2D;
			sourceMonster.renderer.material.mainTexture = tex;
			sourceMonster.Setup((float)tex.width, (float)tex.height, new Vector2(0, (float)tex.height), new Vector2((float)tex.width, (float)tex.height));
		}

		skip = false;
		banskip = true;
		Callback = callback;
		panel.SetActive(true);
		fusion.SetActive(false);
		evolution.SetActive(false);
		skipButton.gameObject.SetActive(false);
		miracle.SetActive(true);
		blueJewel.SetActive(true);
		redJewel.SetActive(true);
		fusionTargetMonster.gameObject.SetActive(false);
		BreakButton.gameObject.SetActive(false);
		congPanel.SetActive(false);
		foreach (StartParticle effect in miracleEffect)
		{
			effect.DestroyParticle();
		}
		foreach (StartParticle effect in ballEffect)
		{
			effect.DestroyParticle();
		}
		circleEffect.DestroyParticle();

		SeHandler.Instance.Play(19);
		sourceMonster.animation.Play();

		for (int i = 0; i < 5; ++i)
		{
			if (i < materials.Count)
			{
				materialMonsters[i].gameObject.SetActive(true);
				DataMonsterRow monsterrow = DataTableUtility.GetMonsterData(materials[i]);
				materialMonsters[i].SetupSelectMenuImages(monsterrow);
			}
			else
			{ materialMonsters[i].gameObject.SetActive(false); }
		}
		DataMonsterRow tarmonster = DataTableUtility.GetMonsterData(newinfo.MonsterId);
		targetMonster.SetupSelectMenuImages(tarmonster);
		// Both result icons start hidden and are revealed by OnBreakButton.
		targetMonster.gameObject.SetActive(false);
		DataMonsterRow bonmonster = DataTableUtility.GetMonsterData(bonusinfo.MonsterId);
		bonusMonster.SetupSelectMenuImages(bonmonster);
		bonusMonster.gameObject.SetActive(false);
		rarity = bonmonster.rarity;

		for (int i = 0; i < 5; ++i)
		{
			if (i < materials.Count)
			{
				materialMonsters[i].gameObject.SetActive(true);
				DataMonsterRow monsterrow = DataTableUtility.GetMonsterData(materials[i]);
				materialMonsters[i].SetupSelectMenuImages(monsterrow);
			}
			else
			{ materialMonsters[i].gameObject.SetActive(false); }
		}

		congText.Text = string.Format(StaticMessage.GetMessage("$_MIRACLE_EVOLUTION_MESSAGE"), MonsterViewName.Name(bonmonster));
		panel.transform.localPosition = showPos;
		miracle.SendMessage("Play");
		// The callback receives the bonus monster's info, not the evolved monster's info.
		monsterinfo = bonusinfo;
		fader.SendMessage("FadeOut");
		yield return StartCoroutine(MiracleDirection(congText.gameObject));
	}

	private void Close()
	{
		// Clearing the callback after the call keeps a second Close from reporting the result
		// again.
		if (Callback != null)
		{
			Callback(monsterinfo);
			Callback = null;
		}
		turnOnOffFlag = false;
		panel.transform.localPosition = hidePos;
		panel.SetActive(false);
		fader.SendMessage("FadeIn");
	}

	private void OnBreakButton()
	{
		SeHandler.Instance.Play(17);
		// One break effect is made for each jewel, attached to JewelParent and then placed on that
		// jewel's position.
		EffectJewelBreak jewelEffect = Instantiate(breakEffect) as EffectJewelBreak;
		EffectJewelBreak dupJewelEffect = Instantiate(breakEffect) as EffectJewelBreak;
		jewelEffect.ShowBreakJewelEffect(EffectJewelBreak.BreakJewelType.Blue, JewelParent.transform, true);
		dupJewelEffect.ShowBreakJewelEffect(EffectJewelBreak.BreakJewelType.Red, JewelParent.transform, true);

		jewelEffect.transform.localPosition = blueJewel.transform.localPosition;
		dupJewelEffect.transform.localPosition = redJewel.transform.localPosition;
		targetMonster.transform.localPosition = blueJewel.transform.localPosition;
		bonusMonster.transform.localPosition = redJewel.transform.localPosition;
		blueJewel.SetActive(false);
		redJewel.SetActive(false);
		targetMonster.gameObject.SetActive(true);
		bonusMonster.gameObject.SetActive(true);
		// Rarity 5 or higher adds the rare light around the bonus icon, and OnButton removes it on
		// close.
		if (rarity >= 5)
		{
			rareLight = Instantiate(rareEffect) as GetRareMonster;
			rareLight.Setup(bonusMonster.transform, rarity, true);
		}

		// Skipping is allowed from here, so the next tap closes the panel.
		banskip = false;
		StartCoroutine(WaitButtonAnim());
	}

	/// <summary>
	/// Polls once per frame and hides the break button once its press animation stops.
	/// </summary>
	private IEnumerator WaitButtonAnim()
	{
		while (BreakButton.animation.isPlaying)
		{
			yield return null;
		}
		BreakButton.gameObject.SetActive(false);
	}

	/// <summary>
	/// Fills the experience bar once per level, from the old level up to the new one, then plays
	/// the skill level up display if requested. Example: old level 3 and new level 5 give three
	/// passes. The passes for levels 3 and 4 fill the bar to 1, and the pass for level 5 fills it
	/// to (newinfo.Exp - exp of level 5) / exp needed for level 6.
	/// </summary>
	private IEnumerator ReinforceDirection(MessageMonsterInfo newinfo, MonsterInfo oldinfo, bool skillLevelUpFlag)
	{
		int levelUpChildIndex = -1;

		// Waits for the new monster's entrance animation before the bar appears.
		while (fusionTargetMonster.animation.isPlaying)
		{
			yield return null;
		}

		ExpBarBase.SetActive(true);
		int cnt = levelUp.transform.childCount;
		int i = 0;
		int level = oldinfo.Level;
		bool firstLevelupFlag = false;
		do
		{
			// A closing tap ends the coroutine at the start of the next level pass.
			if (skip)
			{
				yield break;
			}
			yield return null;
			int baseExp = DataTableUtility.GetExp(level, oldinfo);
			int needExp = DataTableUtility.GetExp(level + 1, oldinfo) - baseExp;
			// Levels passed through fill completely; only the final level uses the new experience.
			int currExp = newinfo.Level > level ? needExp : newinfo.Exp - baseExp;
			// The bar starts at the old experience fraction on the first pass and at 0 on later
			// passes.
			ExpBar.Value = oldinfo.Level == level ? (float)(oldinfo.Exp - baseExp) / (float)needExp : 0;
			// Negative fractions are clamped to 0, and a target of 0 plays no sound effect 20.
			float targetValue = ((float)currExp / (float)needExp) >= 0 ? ((float)currExp / (float)needExp) : 0;
			if (targetValue != 0)
			{
				SeHandler.Instance.Play(20);
			}
			bool exit = false;
			do
			{
				// Near the final target the bar eases by a fraction of the remaining gap.
				// Otherwise it moves by a fixed step of 1 - e^(-3dt), about 0.049 per frame at 60
				// fps, so a full bar takes roughly 21 frames.
				if (newinfo.Level == level && targetValue - ExpBar.Value < 0.2f)
				{
					ExpBar.Value += (targetValue - ExpBar.Value) * (1f - Mathf.Exp(-3f * Time.deltaTime));
				}
				else
				{
					ExpBar.Value += 1f - Mathf.Exp(-3f * Time.deltaTime);
				}
				// Within 0.01 of the target the bar snaps to it and the pass ends.
				if (Mathf.Abs(targetValue - ExpBar.Value) < 0.01f)
				{
					exit = true;
					ExpBar.Value = targetValue;
					// The level up display plays only the first time a pass reaches a full bar.
					// The index of the child named level is kept for the skill wait below.
					if (ExpBar.Value == 1f && !firstLevelupFlag)
					{
						firstLevelupFlag = true;
						levelUp.SetActive(true);
						levelUpEffect.DestroyParticle();
						for (i = 0; i < cnt; ++i)
						{
							Transform obj = levelUp.transform.GetChild(i);
							obj.animation.Play();
							if (obj.transform.name == "level")
							{
								obj.animation["level_up"].speed = 1f;
								levelUpChildIndex = i;
							}
						}
					}
				}
				yield return null;
			} while (!exit);
		} while (newinfo.Level >= ++level);

		if (skillLevelUpFlag)
		{
			// If the level up display ran, this waits until its level_up speed reads 0, which this
			// class never sets itself. It then resumes the state at speed 1 and waits 0.3 seconds
			// before the skill display.
			if (levelUpChildIndex != -1)
			{
				Transform anim = levelUp.transform.GetChild(levelUpChildIndex);
				while (true)
				{
					if (anim.animation["level_up"].speed == 0)
					{
						anim.animation["level_up"].speed = 1f;
						break;
					}
					yield return null;
				}
				yield return new WaitForSeconds(0.3f);
			}
			skillLevelUpEffect.DestroyParticle();
			skillLevelUp.gameObject.SetActive(true);
			cnt = skillLevelUp.transform.childCount;
			for (i = 0; i < cnt; ++i)
			{
				Transform obj = skillLevelUp.transform.GetChild(i);
				obj.animation.Play();
			}
		}
	}

	/// <summary>
	/// Hides the message and waits for the evolution caption to finish. It then allows skipping and
	/// blinks the message until Close.
	/// </summary>
	private IEnumerator EvolutionDirection(GameObject text)
	{
		text.SetActive(false);
		while (evolvecaption.animation.isPlaying)
		{
			yield return null;
		}
		banskip = false;
		yield return StartCoroutine(turnOnOffText(text, false));
	}

	/// <summary>
	/// Waits for the second miracle caption, then shows the break button and sets breakFlag 0.5
	/// seconds later. Taps before that are ignored, since banskip is still set.
	/// </summary>
	private IEnumerator MiracleDirection(GameObject text)
	{
		text.SetActive(false);
		while (miraclecaptions[1].animation.isPlaying)
		{
			yield return null;
		}
		BreakButton.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		breakFlag = true;
	}

	private IEnumerator turnOnOffText(GameObject text, bool miracleFlag)
	{
		turnOnOffFlag = true;
		float timer = 0;
		bool active = true;
		// The jewel break path waits 1 second before the panel appears.
		if (miracleFlag)
		{
			yield return new WaitForSeconds(1);
		}
		congPanel.SetActive(true);
		// Starting from a hidden text, the loop shows it after 0.1 s, keeps it for 0.9 s and hides
		// it for 0.1 s. It repeats this 1 second cycle until turnOnOffFlag is cleared.
		while (turnOnOffFlag)
		{
			timer += Time.deltaTime;
			if ((!active && timer > 0.9f) || (active && timer > 0.1f))
			{
				// active holds the state before the toggle, so the longer 0.9 s wait applies while
				// the text is shown.
				active = text.activeSelf;
				text.SetActive(!active);
				timer = 0;
			}
			yield return null;
		}
		text.SetActive(false);
		yield return null;
	}
}
