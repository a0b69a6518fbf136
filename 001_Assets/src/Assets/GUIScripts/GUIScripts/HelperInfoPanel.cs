/*
 * Fills a friend-helper panel from a MessageHelperInfo. It sets the name, the rank and the
 * last-played text. It also creates a monster icon under IconNode and shows or hides the beginner
 * marker.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class HelperInfoPanel : MonoBehaviour {

	public SpriteText playerName;
	public SpriteText rank;
	public SpriteText playDate;
	public GameObject beginner;
	public GameObject monsterIconButtonPrefab;
	public GameObject IconNode;

	private MonsterIconButton helperIconParent;

	void Start () {
	}
	
	void Update () {
	
	}

	public void Setup(MessageHelperInfo helper) {
		playerName.Text = helper.Name;
		rank.Text = helper.Rank.ToString();

		// Each call creates a new icon button from the prefab and places it slightly in front of
		// IconNode.
		GameObject prefab = (GameObject)Instantiate(monsterIconButtonPrefab);
		helperIconParent = prefab.GetComponent<MonsterIconButton> ();
		helperIconParent.SetupHelperImages (helper.Monster);
		prefab.transform.parent = IconNode.transform;
		prefab.transform.localPosition = new Vector3(0f, 0f, -0.2f);

		playDate.Text = DateTimeUtility.GetLastPlayedAtString (helper.LastPlayedAt);

		// The marker is hidden by scaling it to zero, not by deactivating it, and it shows only
		// when InitFriend is exactly 1.
		beginner.transform.localScale = helper.InitFriend == 1 ? Vector3.one : Vector3.zero;
	
	}
}
