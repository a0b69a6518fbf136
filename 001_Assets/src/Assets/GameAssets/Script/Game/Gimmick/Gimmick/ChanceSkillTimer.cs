/*
 * Shows a countdown for one active skill: AddActiveSkill clears the checker before adding the new
 * skill, and Update redraws the whole-second remaining time with a pop animation whenever that
 * number changes, hiding the icon and text once the checker is empty.
 */
using UnityEngine;

public class ChanceSkillTimer : MonoBehaviour
{
	public SimSprite skillRemainingTimeIcon;
	public SpriteText skillRemainingTime;
	public AnimationObject animSkillTimer;
	int beforeSkillTime = 0;
	SkillTimeChecker skills = new SkillTimeChecker();
	
	public void AddActiveSkill( MonsterSkillInfo s )
	{
		lock(skills)
		{
			skills.Clear();
			skills.Add(s);
		}
	}
	void Start()
	{
		SetVisible(false);
	}
	
	void Update ()
	{
		if(MissionGlobal.IsEnable == false)
		{
			return;
		}
		if( skills.Count > 0 )
		{
			lock(skills)
			{
				int t = skills.GetRemainingTimeInt();
				if( t != beforeSkillTime )
				{
					SetVisible(true);
					skillRemainingTime.Text = t.ToString();
					animSkillTimer.StartAnimation(AnimationObject.SkillTimer);
					beforeSkillTime = t;
				}
				// Reaching zero clears the checker, so the next Update takes the else branch and
				// hides the display.
				if( t <= 0 )
				{
					skills.Clear();
				}
			}
		}
		else
		{
			SetVisible(false);
		}
	}
	
	void SetVisible(bool visible)
	{
		skillRemainingTimeIcon.gameObject.SetActive(visible);
		skillRemainingTime.gameObject.SetActive(visible);
	}
}
