/*
 * Plays a screen-wide particle effect while any tracked enemy skill still has time left. Update
 * checks the SkillTimeChecker each frame, and SetVisible starts or stops the particles only when
 * visibility changes.
 */
using UnityEngine;
public class EnemySkillAllEffect : MonoBehaviour
{
    public ParticleParentManual particles;

	private SkillTimeChecker skillEffects = new SkillTimeChecker();

	private bool visibleEffect = true;

	private void Awake()
	{
		//切り替わり処理UpdateがStart()で、全て起動してしまうので
		particles.SetAutoStart(false);
	}
	private void Start()
	{
		// visibleEffect starts as true, so this first call stops the particles.
		this.SetVisible(false);
	}


	public void AddEffectSkill(MonsterSkillInfo s)
	{
		skillEffects.Add(s);
	}

	// 時間をすぎたらエフェクトを全停止させる
	private void Update()
	{
        if (!MissionGlobal.IsEnable) { return; }
		if (skillEffects.Count > 0 && skillEffects.GetRemainingTimeInt() > 0)
		{
			SetVisible(true);
		}
		else
		{
			SetVisible(false);
		}
	}

	private void SetVisible(bool visible)
	{
		if (visible)
		{
			if (!visibleEffect)
			{
				this.particles.StartEffect();
			}
			visibleEffect = true;
		}
		else
		{
			if (visibleEffect)
			{
				this.particles.StopEffect();
			}
			visibleEffect = false;
		}
	}
}
