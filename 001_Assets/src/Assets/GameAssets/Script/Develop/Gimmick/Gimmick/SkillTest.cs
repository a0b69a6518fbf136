/*
 * Debug button that builds a monster skill from six integers typed into text fields, passed to the
 * constructor in field order, and starts it for the monster in monster panel 2; taps during a
 * skill cut-in are ignored.
 */
using UnityEngine;

public class SkillTest : MonoBehaviour
{
	public UIButton skillTestButton;
	public AnimationObject animTest;
	
	public SpriteText txtSkillId;
	public SpriteText txtSkillTime;
	public SpriteText txtSkillValue;
	public SpriteText txtSkillLevel;
	public SpriteText txtSkillLevelUpValue;
	public SpriteText txtSkillLevelUpTarget;
	
	void Start ()
	{
		skillTestButton.AddInputDelegate(OnInputTestButton);
	}
	
	public void OnInputTestButton( ref POINTER_INFO ptr )
	{
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP )
		{
			if(MissionGlobal.Stage.GUI2D.SkillCutIn.IsAnimation())
			{
				return;
			}
			animTest.StartAnimation(AnimationObject.SimpleSmall);
			DummyMonsterSkillInfo skill_info = new DummyMonsterSkillInfo(
				int.Parse(txtSkillId.Text),
				int.Parse(txtSkillTime.Text),
				int.Parse(txtSkillValue.Text),
				int.Parse(txtSkillLevel.Text),
				int.Parse(txtSkillLevelUpValue.Text),
				int.Parse(txtSkillLevelUpTarget.Text) );
			// The same panel supplies the owner and receives the active skill, so the started
			// skill and its panel display stay on one monster.
			skill_info.SetOwner(MissionGlobal.Stage.GUI2D.GetMonsterPanel(2).GetMonsterInfo());
			MissionGlobal.Skill.StartSkill(skill_info);
			MissionGlobal.Stage.GUI2D.GetMonsterPanel(2).AddActiveSkill(skill_info);
		}
	}
}
