/// <summary>
/// A list entry that opens the raid menu when pressed. SetWarning switches it between an animated
/// emergency warning and a plain raid description. While the warning is on, Update restarts the
/// animation whenever it stops and reapplies the sprite's colour every frame.
/// </summary>
public class MissionEmergencyListItem : UnityEngine.MonoBehaviour
{
	public SimpleAtlasSprite warning;

	public SpriteText emergencyText;

	private bool warningFlag;

	private void Start()
	{
	}

	private void Update()
	{
		if (this.warningFlag)
		{
			if (!this.warning.animation.isPlaying)
			{
				this.SetAnimation();
			}
			if (this.warning != null)
			{
				this.warning.SetColor(this.warning.Color);
			}
		}
	}

	private void OnButton()
	{
		SeHandler.Instance.Play(14);
		HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.MissionRaid);
	}

	public void SetWarning(bool warningFlag)
	{
		this.warningFlag = warningFlag;
		this.SetAnimation();
	}

	private void SetAnimation()
	{
		if (this.warningFlag)
		{
			this.emergencyText.Text = StaticMessage.GetMessage("$_MISSION_EMERGENCY");
			this.warning.animation.Play();
			this.warning.transform.localScale = UnityEngine.Vector3.one;
		}
		else
		{
			this.emergencyText.Text = StaticMessage.GetMessage("$_RAIDBOSS_LISTDESC");
			this.warning.animation.Stop();
			this.warning.transform.localScale = UnityEngine.Vector3.zero;
		}
	}
}
