/*
 * Serves as one skill tab of the monster detail dialog. Setup and SetupLevel store the skill text
 * and levels. When the tab is selected, SetSelected writes them into the dialog's shared skill
 * fields and moves the title plate, showing the level plate only when a level above 0 was given.
 */
using UnityEngine;

public class MonsterSkillTab : AbstractTab
{
	public const float TAB_SPACING = 186.5f;

	private static Color INACTIVE = new Color(0xa8/255.0f, 0x73/255.0f, 0x2a/255.0f);
	private static Color ACTIVE = new Color(0, 0, 0);
	private static Vector3 NAME_ONLY = new Vector3(0, 0, 0);
	private static Vector3 NAME_AND_SKILL = new Vector3(0, 7, 0);

	public SpriteText labelSprite;

	MonsterDetailDialog monsterDialog;
	string skillName;
	string skillDescription;
	int level;
	int levelPrev;

	/// <summary>
	/// True only when a previous level was given and is lower. For example, levelPrev 2 and level 4
	/// is true, while levelPrev 0 is false.
	/// </summary>
	bool DidLevelUp { get { return levelPrev > 0 && levelPrev < level; } }
	bool HasLevel { get { return level > 0; } }

	public void OnTap()
	{
		SeHandler.Instance.Play(14);
		// Lets the dialog decide which tabs end up selected.
		monsterDialog.SetSelectedSkillTab(this);
	}

	public void Setup(MonsterDetailDialog dialog, string name, string description)
	{
		monsterDialog = dialog;
		skillName = name;
		skillDescription = description;
	}
	
	public void SetupLevel(int level, int levelPrev)
	{
		this.level = level;
		this.levelPrev = levelPrev;
	}
	
	public override void SetSelected(bool selected)
	{
		base.SetSelected(selected);
		labelSprite.SetColor(selected ? ACTIVE : INACTIVE);
		if(selected)
		{
			monsterDialog.SetSkillName(skillName);
			monsterDialog.skillDesc.Text = skillDescription;
			if(HasLevel)
			{
				monsterDialog.skillLevel.Text = string.Format(
					StaticMessage.GetMessage(DidLevelUp ? "$_SKILL_LEVEL_UP" : "$_SKILL_LEVEL")
					, level, 10, levelPrev);
			}
			// With a level, the title is moved up to NAME_AND_SKILL and the level plate is shown.
			// Otherwise the title stays at the origin and the plate is hidden.
			monsterDialog.titlePlate.transform.localPosition = HasLevel ? NAME_AND_SKILL : NAME_ONLY;
			monsterDialog.skillLevelPlate.gameObject.SetActive(HasLevel);
		}
	}
}
