/*
 * Debug button that, on a tap, calls FullSkillNum on the player's monster team and then sends
 * OnStatusChanged to the monsters so they can react to the new values.
 */
using UnityEngine;

public class SkillFull : MonoBehaviour
{
	public UIButton button;
	public AnimationObject animTest;
	
	void Start ()
	{
		button.AddInputDelegate(OnInputTestButton);
	}
	
	public void OnInputTestButton( ref POINTER_INFO ptr )
	{
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP )
		{
			animTest.StartAnimation(AnimationObject.SimpleSmall);
			MissionGlobal.Mission.MyMonsterTeam.FullSkillNum();
			MissionMessageProxy.SendToMonsters(MissionMessage.OnStatusChanged, null);
		}
	}
}
