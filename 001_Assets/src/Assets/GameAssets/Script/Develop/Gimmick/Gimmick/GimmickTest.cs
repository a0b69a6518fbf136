/*
 * Debug control that, on a tap of its button, builds a gimmick from six numbers typed into
 * on-screen text fields and registers it with the mission as a test gimmick.
 */
using UnityEngine;

/// <summary>
/// ギミックをテストするオブジェクト.
/// </summary>
public class GimmickTest : MonoBehaviour
{
	public UIButton Button;
	public AnimationObject ButtonAnimation;
	
	public SpriteText txtId;
	public SpriteText txtValue1;
	public SpriteText txtValue2;
	public SpriteText txtValue3;
	public SpriteText txtValue4;
	public SpriteText txtValue5;
	

	
	void Start()
	{
		Button.AddInputDelegate(OnInputTestButton);
	}
	
	public void OnInputTestButton( ref POINTER_INFO ptr )
	{
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP )
		{
			ButtonAnimation.StartAnimation(AnimationObject.SimpleSmall);
			
			// int.Parse throws a FormatException if any field holds empty or non-numeric text, and
			// then no gimmick is built or registered.
			AbstractGimmick gimmick = GimmickFactory.TestCreate(
				int.Parse(txtId.Text ),
				int.Parse(txtValue1.Text),
				int.Parse(txtValue2.Text),
				int.Parse(txtValue3.Text),
				int.Parse(txtValue4.Text),
				int.Parse(txtValue5.Text) );

			
			MissionGlobal.Gimmick.RegistTest(gimmick);
		}
	}

}
