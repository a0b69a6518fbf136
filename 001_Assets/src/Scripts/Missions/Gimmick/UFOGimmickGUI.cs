/*
 * Holds the UFO's 2D HP counter, hit effect and overlay, and shows the bonus skill's remaining
 * seconds. Awake hides the counter, the icon and the time text. While Skill is set, Update shows
 * the icon and the time each time the rounded-up seconds change, with a pop animation. When the
 * time runs out, it hides them and drops Skill.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever;

public class UFOGimmickGUI : MonoBehaviour
{
	public SpriteText UFOHPCount;
	public SimSprite UFOSkillIcon;
	public SpriteText UFOSkillTimeText;
	public AnimationObject UFOSkillTimeTextAnimation;


	public MonsterSkillInfo Skill;
	public ParticleParent HitEffect;
	public UnityEngine.GameObject UFOOverlay;

	private int skillTime;


	public UFOGimmickGUI()
	{
	}

	private void Awake()
	{
		if (UFOHPCount != null)
			UFOHPCount.gameObject.SetActive(false);

		if (UFOSkillIcon != null)
			UFOSkillIcon.gameObject.SetActive(false);

		if (UFOSkillTimeText != null)
			UFOSkillTimeText.gameObject.SetActive(false);

		if (HitEffect != null)
			HitEffect.SetAutoStart(false);
	}

	private void Update()
	{
		if (!MissionGlobal.IsEnable)
			return;

		if (Skill != null) {
			if (Skill.GetReminingTime() <= 0.0f) {
				UFOSkillIcon.gameObject.SetActive(false);
				UFOSkillTimeText.gameObject.SetActive(false);
				Skill = null;
			} else {
				// Rounding up keeps the display off zero while time remains: 2.1 s left shows 3,
				// and it stays 3 until 2.0 s.
				int time = Mathf.CeilToInt(Skill.GetReminingTime());
				if (skillTime != time) {
					UFOSkillIcon.gameObject.SetActive(true);
					UFOSkillTimeText.gameObject.SetActive(true);
					UFOSkillTimeText.Text = time.ToString();
					skillTime = time;
					UFOSkillTimeTextAnimation.StartAnimation(AnimationObject.SimpleBig);
				}
			}
		}
	}
}
