/*
 * Debug button that, on a tap, starts a leader skill for the team's monster at index 2, using the
 * skill id and value typed into two text fields.
 */
using UnityEngine;

public class LeaderSkillTest : MonoBehaviour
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
			// A tap that arrives while a skill cut-in is still animating is dropped here, before
			// the button animation, so it gives no press feedback at all.
			if(MissionGlobal.Stage.GUI2D.SkillCutIn.IsAnimation())
			{
				return;
			}
			animTest.StartAnimation(AnimationObject.SimpleSmall);
			MonsterInfo monster = MissionGlobal.Mission.MyMonsterTeam.GetMonster(2);
			
			DummyLeaderSkillInfo leader_skill_info = new DummyLeaderSkillInfo(monster, int.Parse(txtSkillId.Text), int.Parse(txtSkillValue.Text));
			MissionGlobal.LeaderSkill.StartLeaderSkill(leader_skill_info);
		}
	}
}
