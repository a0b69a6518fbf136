/*
 * Starts the matching FusionMenu result sequence from a server response and relays the resulting
 * monster info to subscribers. Callers set the properties before Start runs. Start checks the
 * synthesis response first, then the evolution response, and destroys the object if neither is
 * set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class FusionPlayer : MonoBehaviour
{
	public List<int> MonsterIds
	{
		get;
		set;
	}

	public MonsterInfo TargetMonsterInfo
	{
		get;
		set;
	}

	public MessageReinforceSynthesisResponse synthesisResponse
	{
		get;
		set;
	}

	public MessageEvolutionSynthesisResponse evolutionResponse
	{
		get;
		set;
	}

	private void Start()
	{

		if (synthesisResponse != null)
		{
			StartCoroutine(SynthesisFusion());
		}
		else if (evolutionResponse != null)
		{
			StartCoroutine(EvolutionFusion());
		}
		else
		{
			Debug.LogError("not found response");
			Destroy(gameObject);
		}
	}

	private void Update()
	{

	}

	private IEnumerator SynthesisFusion()
	{
		yield return StartCoroutine(FusionMenu.Instance.OpenSynthesis(MonsterIds, synthesisResponse.Monster, TargetMonsterInfo, synthesisResponse.SynthesisResult, (synthesisResponse.IsSkillLvUp != 0), CallbackAfterFusion));
	}

	private IEnumerator EvolutionFusion()
	{
		// A positive bonus monster ID selects the jewel break sequence.
		if (evolutionResponse.BonusMonster.MonsterId > 0)
		{

			yield return StartCoroutine(FusionMenu.Instance.OpenEvolutionWithBonus(MonsterIds, evolutionResponse.Monster, TargetMonsterInfo, evolutionResponse.BonusMonster, CallbackAfterFusion));
		}
		else
		{
			yield return StartCoroutine(FusionMenu.Instance.OpenEvolution(MonsterIds, evolutionResponse.Monster, TargetMonsterInfo, CallbackAfterFusion));
		}
	}

	public event System.Action<MessageMonsterInfo> Callback;

	/// <summary>
	/// FusionMenu.Close invokes this. The event needs a subscriber, since it is raised without a
	/// null check, and afterwards this object is destroyed.
	/// </summary>
	private void CallbackAfterFusion(MessageMonsterInfo info)
	{
		Callback(info);
		Destroy(gameObject);
	}
}
