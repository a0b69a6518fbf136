/*
 * Plays a chance-box cut-in that pauses the game for 2.5 seconds, then drops one or more chance
 * boxes stacked above the drop-box position before unpausing and hiding itself. The timer both
 * paces the cut-in and blocks a second StartAnimation until the first has finished.
 */
using UnityEngine;

public class ChanceBoxCutIn : MonoBehaviour
{
	
	public AnimationObject anim;
	public SpriteText text;
	
	
	float timer = 0.0f;
	int dropNumber = 0;
	
	int skillLevel = -1;
	
	public void StartAnimation(int skillLevel, int num )
	{
		if(timer > 0.0f)
		{
			return;
		}
		timer = 2.5f;
		gameObject.SetActive(true);
		MissionGlobal.Main.PauseGame(true);
		anim.StartAnimation(AnimationObject.ChanceBoxCutIn, false);
		transform.localPosition = Vector3.zero;
		this.skillLevel = skillLevel;
		dropNumber = num;
	}
	
	public void StartAnimation()
	{
		StartAnimation(-1, 1);
	}
	
	void Start()
	{
		text.Text = StaticMessage.GetMessage("$_CHANCE_BOX_MSG");
		gameObject.SetActive(false);
	}
	
	void Update()
	{
		if(MissionGlobal.IsEnable == false)
		{
			return;
		}
		
		if(timer > 0.0f)
		{
			timer -= Time.deltaTime;
			if(timer < 0.0f)
			{
				// Example: num 3 drops boxes at offsets 0, 1.5 and 3.0 above the drop position;
				// only the first keeps its default choice, the other two are set to Random.
				for(int i=0; i<dropNumber; ++i)
				{
					if(i == 0)
					{
						drop(false, i);
					}
					else
					{
						drop(true, i);
					}
				}
				MissionGlobal.Main.PauseGame(false);
				gameObject.SetActive(false);
			}
		}
		
		
	}
	
	private void drop(bool random, int offset)
	{
		DropObjectPool pool = MissionGlobal.Stage.Stage3D.DropObjectPool;
		ChanceBox chanceBox = pool.DropObject(DropObjectType.ChanceBox, pool.GetDropBoxPosition() + new Vector3(0.0f, offset * 1.5f, 0.0f), true, "ChanceBox") as ChanceBox;
		// The cast yields null when the pool returns nothing or another type, and then the box is
		// skipped.
		if(chanceBox != null)
		{
			chanceBox.SkillLevel = skillLevel;
			if(random)
			{
				chanceBox.Choice = ChanceBox.ChoiceType.Random;
			}
		}
	}
}
