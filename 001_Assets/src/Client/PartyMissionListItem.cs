/*
 * Shows one party-mission search banner. Tapping it saves the search type and loads the party
 * mission menu.
 */
using UnityEngine;

public class PartyMissionListItem : MonoBehaviour
{
	public SpriteText MissionDetailText;
	
	private int searchType;
	
	
	void Start(){}
	
	void Update(){}
	
	
	private void OnButton()
	{
		// Plays a sound effect, stores the search type in the cache for the next menu to read,
		// then loads that menu.
		SeHandler.Instance.Play(14);
		//Mission search
		MessageCacheData.PartyMissionSearchType = searchType;
		SceneLoader.Instance.RequestLoadLevel(HomeMenuController.MenuType.PartyMission, 13);
	}
	
	
	public void SetUp(int searchType)
	{
		this.searchType = searchType;
		// Any other search type leaves the banner text unchanged.
		switch(searchType)
		{
			case ConstPartyMission.SEARCH_TYPE_LOCAL:
				MissionDetailText.Text = StaticMessage.GetMessage("$_PARTYMISSION_BANNER_LOCAL");
				break;
			case ConstPartyMission.SEARCH_TYPE_FRIEND:
				MissionDetailText.Text = StaticMessage.GetMessage("$_PARTYMISSION_BANNER_FRIEND");
				break;
			case ConstPartyMission.SEARCH_TYPE_WORLD:
				MissionDetailText.Text = StaticMessage.GetMessage("$_PARTYMISSION_BANNER_WORLD");
				break;
			default:
				break;
		}
	}
}
