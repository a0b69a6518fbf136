/*
 * Runs an in-game debug panel that stays alive across scene loads. Opening it fills identity and
 * system-info text and shows only the buttons that fit the current tutorial or mission state. Each
 * button handler either edits locally saved data or queues server requests. Most server handlers
 * queue a debug request built from two parallel lists, one of debug types and one of values
 * matched by index. They then queue a read-back request whose callback refreshes cached player
 * data and the status panel, and call PostRequest after both are queued. Start fills the tile
 * descriptions used by the map printout and reads a revision string that the log tab and the
 * on-screen version label reuse.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;


public class DebugMenu : MonoBehaviour{
	
	/// <summary>
	/// Flipped only by OnOpenCloseButton. Several handlers call that toggle to hide the panel
	/// before loading a scene or rebooting the connection.
	/// </summary>
	private bool isOpened;
	/// <summary>
	/// Set by CheckRevision from the rev resource. It stays empty when the resource or its
	/// Revision: line is absent, and PrintSystemInfo then skips the revision line.
	/// </summary>
	private string revisionText = string.Empty;
	
	/// <summary>
	/// Maps tile codes 0 to 11 to localized names, filled once in Start and read by OnGetMapButton.
	/// A tile code with no entry makes the dictionary indexer raise KeyNotFoundException inside
	/// that response callback.
	/// </summary>
	private Dictionary<int,string> mapPanelDesc = new Dictionary<int,string>();
	
	/// <summary>
	/// Root panel, brought in and dismissed as a whole by OnOpenCloseButton.
	/// </summary>
	public UIPanel panel;

	/// <summary>
	/// Tab pages: index 0 is the main tab, 1 the sub tab and 2 the log tab. Each tab handler brings
	/// one in and dismisses the other two, so the array needs at least three entries.
	/// </summary>
	public UIPanel[] btnPanel;

	/// <summary>
	/// Faded out when the panel opens and faded back in when it closes.
	/// </summary>
	public Fader fader;

	/// <summary>
	/// Input fields that handlers parse with int.Parse. A value that does not parse throws, and the
	/// handler's empty catch ends it before any request is queued.
	/// </summary>
	public SpriteText monsterId; 
	public SpriteText monsterExp; 
	public SpriteText monsterSkillLevel; 
	public SpriteText playerExp; 
	public SpriteText playerSc;
	public SpriteText tutorialSeqNo;
	public SpriteText gachaTicket;
	/// <summary>
	/// Receives one-line results of server debug calls. Failures are wrapped in the red color
	/// markup.
	/// </summary>
	public SpriteText statusText; 
	public SpriteText feverText;
	public SpriteText friendCoinText;
	public SpriteText purpleCoinText;
	public SpriteText uuidText;
	public SpriteText userIdentifierText;
	/// <summary>
	/// Log tab text, rebuilt from scratch by PrintSystemInfo each time the panel opens.
	/// </summary>
	public SpriteText errorLogText;
	public SpriteText mapInfoText;
	public SpriteText clearAreaText;
	public SpriteText coinMaxNumText;

	/// <summary>
	/// Visibility of these buttons is recomputed on every panel open from tutorial and mission
	/// state.
	/// </summary>
	public UIButton skipTutorialButton; 
	public UIButton dailyBonusButton; 
	public UIButton heroicMissionButton; 
	public UIButton winMission;
	public UIButton loseMission;

	private void Awake()
	{
		// Marks this object to survive scene loads, so the panel keeps its state when handlers
		// load Home or other scenes.
		UnityEngine.Object.DontDestroyOnLoad(this);
	}

	// Use this for initialization
	private void Start() {
		// Identity fields stay blank until the panel is first opened.
		uuidText.Text = string.Empty;
		userIdentifierText.Text = string.Empty;

		// Keys must match the tile codes that the party map debug response returns.
		mapPanelDesc.Add(0, StaticMessage.GetMessage("$_DEBUG_PANELTYPE_NONE"));
		mapPanelDesc.Add(1, StaticMessage.GetMessage("$_DEBUG_PANELTYPE_STAIRS"));
		mapPanelDesc.Add(2, StaticMessage.GetMessage("$_DEBUG_PANELTYPE_EXT_TIME"));
		mapPanelDesc.Add(3, StaticMessage.GetMessage("$_DEBUG_PANELTYPE_STAMINA_KIT"));
		mapPanelDesc.Add(4, StaticMessage.GetMessage("$_DEBUG_PANELTYPE_STAMINA_MEDICINE"));
		mapPanelDesc.Add(5, StaticMessage.GetMessage("$_DEBUG_PANELTYPE_GUTS_MEDICENE"));
		mapPanelDesc.Add(6, StaticMessage.GetMessage("$_DEBUG_PANELTYPE_GOLD_COIN"));
		mapPanelDesc.Add(7, StaticMessage.GetMessage("$_DEBUG_PANELTYPE_FRIEND_COIN"));
		mapPanelDesc.Add(8, StaticMessage.GetMessage("$_DEBUG_PANELTYPE_MONSTER"));
		mapPanelDesc.Add(9, StaticMessage.GetMessage("$_DEBUG_PANELTYPE_POWER_UP"));
		mapPanelDesc.Add(10, StaticMessage.GetMessage("$_DEBUG_PANELTYPE_HEALTH_BOOST"));
		mapPanelDesc.Add(11, StaticMessage.GetMessage("$_DEBUG_PANELTYPE_RARE_GEM_DROP"));

		// Runs after the map is filled. Besides setting revisionText, it prefixes the scene's
		// Version label when one is found.
		this.CheckRevision();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Toggles the panel. Closing dismisses it and fades in. Opening refreshes the uuid and
	/// identifier, rebuilds the log text, shows the panel, then chooses which buttons appear.
	/// </summary>
	private void OnOpenCloseButton() {
		if (isOpened) {
			panel.Dismiss();
			
			fader.FadeIn();
			
			isOpened = false;
            
		} else {
			uuidText.Text = "uuid : " + Observer.UserProfile.uuid;
			userIdentifierText.Text = "userIdentifier : "+ Observer.UserProfile.userIdentifier.ToString();
			this.PrintSystemInfo();
			panel.BringIn();
			
			fader.FadeOut();
			
			isOpened = true;

			// Tutorial mode holds when the basic tutorial is incomplete, or when the PvP tutorial
			// is pending or in progress.
			bool isTutorialMode = !Observer.TutorialStatus.IsComplete
				|| TutorialPvp.ShouldSeeTutorial
				|| TutorialPvp.IsInProgress;
			bool isNonTutorialMode = !isTutorialMode;
			bool isMission = MissionGlobal.IsEnable;

			// Worked cases: in tutorial mode only the skip button shows. With the tutorial done
			// and a mission enabled, only win and lose mission show. With the tutorial done and no
			// mission, only daily bonus and heroic mission show.
			this.skipTutorialButton.gameObject.SetActive(isTutorialMode);
			this.dailyBonusButton.gameObject.SetActive(isNonTutorialMode && !isMission);
			this.winMission.gameObject.SetActive(isNonTutorialMode && isMission);
			this.loseMission.gameObject.SetActive(isNonTutorialMode && isMission);
			this.heroicMissionButton.gameObject.SetActive(isNonTutorialMode && !isMission);
		}
	}

	/// <summary>
	/// GC.Collect runs before the memory read so the figure counts only live data.
	/// GetTotalMemory(false) returns bytes, and integer division truncates to whole megabytes; for
	/// example, 157,286,400 bytes prints 150MB.
	/// </summary>
	private void PrintSystemInfo() {
		this.ClearLogMessage();
		System.GC.Collect();
		if (!string.IsNullOrEmpty(this.revisionText)) {
			this.AppendLogMessage(string.Format("Revision : {0}", this.revisionText));
		}
		this.AppendLogMessage(string.Format("Used Memory {0}MB", GC.GetTotalMemory(false)/1024/1024));
		this.AppendLogMessage(string.Format("Server      : Url[{0}]", NetworkManager.Instance.RequestURI));
		this.AppendLogMessage(string.Format("AssetBundle : Url[{0}]", Observer.AssetBundleState.Url));
		this.AppendLogMessage(string.Format("            : Version[{0}]", Observer.AssetBundleState.AssetVersion));
		this.AppendLogMessage(DebugLogger.LastError);
	}

	/// <summary>
	/// Queues a debug request pairing each type with the value at the same index (both zero here),
	/// then queues a read of stamina and guts status. The read's callback refreshes cached
	/// parameters, the status panel and push notification state. Both requests are queued before
	/// the single PostRequest.
	/// </summary>
	private void OnRecoverStaminaButton(){
		//'体力回復
		List<int> debugTypeList = new List<int>();
		debugTypeList.Add(ConstDebug.RECOVER_STAMINA);
		debugTypeList.Add(ConstDebug.RECOVER_GATS);
		
		List<int> debugValueList = new List<int>();
		debugValueList.Add(0);
		debugValueList.Add(0);
		
		// The empty callback ignores the debug result; only the status read updates the client.
		NetworkManager.Controller.AddRequest(new MessageDebugRequest(debugTypeList, debugValueList), delegate(BaseMessage _response){});
		
		List<int> phpCategoryList = new List<int>();
		phpCategoryList.Add((int)ActionResourceType.Stamina);
		phpCategoryList.Add((int)ActionResourceType.Guts);
		
		NetworkManager.Controller.AddRequest(new MessageGetPlayerActionStatusRequest(phpCategoryList), delegate(BaseMessage _response){
			MessageGetPlayerActionStatusResponse response = _response as MessageGetPlayerActionStatusResponse;
			if(response.Result == ResultCode.SUCCESS) {
				PlayerDataUtility.PlayerParameter.Setup(response);
				StatusPanel.Instance.SetupPlayerActionStatus();
				PushNotification.Instance.SetupPlayerActionStatus();
			}
		});
		NetworkManager.Controller.PostRequest();
	}

	/// <summary>
	/// Same flow as OnRecoverStaminaButton, but with use types: 5 is paired with stamina and 1 with
	/// guts by index.
	/// </summary>
	private void OnReduceStaminaButton(){
		//'体力削減
		List<int> debugTypeList = new List<int>();
		debugTypeList.Add(ConstDebug.USE_STAMINA);
		debugTypeList.Add(ConstDebug.USE_GUTS);
		
		List<int> debugValueList = new List<int>();
		debugValueList.Add(5);
		debugValueList.Add(1);
		
		NetworkManager.Controller.AddRequest(new MessageDebugRequest(debugTypeList, debugValueList), delegate(BaseMessage _response){});
		
		List<int> phpCategoryList = new List<int>();
		phpCategoryList.Add((int)ActionResourceType.Stamina);
		phpCategoryList.Add((int)ActionResourceType.Guts);
		
		NetworkManager.Controller.AddRequest(new MessageGetPlayerActionStatusRequest(phpCategoryList), delegate(BaseMessage _response){
			MessageGetPlayerActionStatusResponse response = _response as MessageGetPlayerActionStatusResponse;
			if(response.Result == ResultCode.SUCCESS) {
				PlayerDataUtility.PlayerParameter.Setup(response);
				StatusPanel.Instance.SetupPlayerActionStatus();
				PushNotification.Instance.SetupPlayerActionStatus();
			}
		});
		NetworkManager.Controller.PostRequest();
	}
	/// <summary>
	/// Sends the helper clear request and then marks the cached helper list expired. The expiry
	/// runs right after PostRequest, outside any callback, so it happens whatever the server
	/// answers.
	/// </summary>
	private void OnUpdateHelperButton(){
		//'ヘルパー更新
		List<int> debugTypeList = new List<int>();
		debugTypeList.Add(ConstDebug.HELPER_CLEAR);
		
		List<int> debugValueList = new List<int>();
		debugValueList.Add(0);
		
		NetworkManager.Controller.AddRequest(new MessageDebugRequest(debugTypeList, debugValueList), delegate(BaseMessage _response){});
		
		NetworkManager.Controller.PostRequest();
		
		MessageCacheData.SetExpired(MessageCacheData.Key.Helpers);
	}
	/// <summary>
	/// Deletes saved profile, tutorial and sound options. Favorites and teams are deleted and then
	/// reloaded so those utilities hold the emptied state. The handler then toggles the panel and
	/// reboots the server connection.
	/// </summary>
	private void OnResetUserProfileButton() {
		//'UP値を初期化
		Observer.UserProfile.DeleteAll();
        Observer.TutorialStatus.DeleteAll();
		SoundOptions.DeleteAll();

		MonsterFavoriteUtility.Delete();
		MonsterFavoriteUtility.Load();
		MonsterTeamUtility.Delete();
		MonsterTeamUtility.Load();

		this.OnOpenCloseButton();
        ServerConnection.Reboot();
	}

	private void OnAddResourcesButton() {
		// Passes a fixed type 101 and amount 999999 through RequestAddResource.
		RequestAddResource(101, 999999);
	}

	/// <summary>
	/// Parses id, experience and skill level first, so a bad field stops the handler before
	/// anything is queued. The add request's callback writes a success or red error line. A monster
	/// list read queued after it replaces the cached list and rebuilds the player's monster data.
	/// </summary>
	private void OnAddMonsterButton() {
		//'モンスター追加
		try{
			int id = int.Parse(this.monsterId.Text);
			int exp = int.Parse(this.monsterExp.Text);
			int skillLevel = int.Parse(this.monsterSkillLevel.Text);
			MessageDebugAddMonsterRequest request = new MessageDebugAddMonsterRequest(id,exp,skillLevel);
			NetworkManager.Controller.AddRequest(request, delegate(BaseMessage _response){
				MessageDebugAddMonsterResponse response = _response as MessageDebugAddMonsterResponse;
				if(response.Result == ResultCode.SUCCESS) {
					// The text is built by concatenation. For example, id 1001, exp 500 and skill
					// 3 give add!! monster[id:1001,exp:500,skilllv[3].
					this.statusText.Text = string.Format("add!! monster[id:"+id+",exp:"+exp+",skilllv["+(int)skillLevel+"]");
				} else {
					this.statusText.Text = string.Format("[#ff0000]error!! monster[id:"+id+",exp:"+exp+",skilllv["+(int)skillLevel+"][#]");
				}
			});
			
			//'モンスター状態を変更したので、モンスターリストを更新しておく
			NetworkManager.Controller.AddRequest(new MessageGetMonstersRequest(), delegate(BaseMessage _response){
				MessageGetMonstersResponse response = _response as MessageGetMonstersResponse;
				if(response.Result == ResultCode.SUCCESS) {
					MessageCacheData.MyMonsters = response;
					PlayerDataUtility.PlayerData.PlayerMyMonster.Create(MessageCacheData.MyMonsters);
				}
			});
			
			NetworkManager.Controller.PostRequest();
		}
		catch{
			//'まあ、つぶす
		}
	}

	private void OnAddExpButton(){
		try{
			int exp = int.Parse(this.playerExp.Text);
			// Only a positive amount is sent; zero or negative input queues nothing. The player
			// status read that follows refreshes parameters and the status panel.
			if(exp > 0){
				//'経験値
				List<int> debugTypeList = new List<int>();
				debugTypeList.Add(ConstDebug.ADD_EXP);
				
				List<int> debugValueList = new List<int>();
				debugValueList.Add(exp);
				
				NetworkManager.Controller.AddRequest(new MessageDebugRequest(debugTypeList, debugValueList), delegate(BaseMessage _response){});
				
				NetworkManager.Controller.AddRequest(new MessageGetPlayerStatusRequest(), delegate(BaseMessage _response){
					MessageGetPlayerStatusResponse response = _response as MessageGetPlayerStatusResponse;
					if(response.Result == ResultCode.SUCCESS) {
						PlayerDataUtility.PlayerParameter.Setup(response);
						StatusPanel.Instance.SetupPlayerStatus();
					}
				});
				
				NetworkManager.Controller.PostRequest();
			}
		}
		catch{
			//'まあ、つぶす
		}
	}
	
	/// <summary>
	/// Same pattern as OnAddExpButton with ADD_SC. The read-back asks only for RAINBOW_COIN and
	/// refreshes the resources display.
	/// </summary>
	private void OnAddScButton(){
		try{
			int amount = int.Parse(this.playerSc.Text);
			if(amount > 0){
				//'SC
				List<int> debugTypeList = new List<int>();
				debugTypeList.Add(ConstDebug.ADD_SC);
				
				List<int> debugValueList = new List<int>();
				debugValueList.Add(amount);
				
				NetworkManager.Controller.AddRequest(new MessageDebugRequest(debugTypeList, debugValueList), delegate(BaseMessage _response){});
				
				List<int> resourcesTypeList = new List<int>();
				resourcesTypeList.Add(ConstResourceType.RAINBOW_COIN);
				
				NetworkManager.Controller.AddRequest(new MessageGetResourcesRequest(resourcesTypeList), delegate(BaseMessage _response){
					MessageGetResourcesResponse response = _response as MessageGetResourcesResponse;
					if(response.Result == ResultCode.SUCCESS) {
						PlayerDataUtility.PlayerParameter.Setup(response);
						StatusPanel.Instance.SetupResources();
					}
				});
				
				NetworkManager.Controller.PostRequest();
			}
		}
		catch{
			//'まあ、つぶす
		}
	}
	
	/// <summary>
	/// Takes one of two paths. During the PvP tutorial it sends a skip to TUTORIAL_19_PVP_END
	/// through ServerConnection, whose PostRequest is started as a coroutine on this component. On
	/// success it toggles the panel, requests the Home scene and sets the local step. Otherwise the
	/// same steps run with TUTORIAL_12_END once the created NetworkTutorialSkip reports a response.
	/// </summary>
	private void OnTutorialSkipButton(){
		if(TutorialPvp.IsInProgress){
			List<int> debugTypeList = new List<int>();
			debugTypeList.Add(ConstDebug.SKIP_TUTORIAL);
			
			List<int> debugValueList = new List<int>();
			debugValueList.Add(ConstTutorial.TUTORIAL_19_PVP_END);

			ServerConnection.AddRequest(new MessageDebugRequest(debugTypeList, debugValueList), (response) => {
				if(response.Result == ResultCode.SUCCESS){
					//'スキップをすると、LOADして、チュートリアルが終わる
					this.OnOpenCloseButton();
					SceneLoader.Instance.RequestLoadLevel("Home", true, 2);

					Observer.TutorialStatus.Step = ConstTutorial.TUTORIAL_19_PVP_END;
				}
			});

			StartCoroutine(ServerConnection.PostRequest());
		}else{

			// No request is sent by this handler on this path. It only creates the component on
			// this object and subscribes to its OnReceiveResponse.
			NetworkTutorialSkip networkTutorialSkip = GameObjectUtility.CreateWithComponent<NetworkTutorialSkip>(this.gameObject);
			networkTutorialSkip.OnReceiveResponse += (response) => {

				this.OnOpenCloseButton();
				SceneLoader.Instance.RequestLoadLevel("Home", true, 2);

				Observer.TutorialStatus.Step = ConstTutorial.TUTORIAL_12_END;
			};
		}
	}
	
	private void OnTutorialReplayButton(){
		try{
			int seqNo = int.Parse(this.tutorialSeqNo.Text);
			// Clamping keeps the step inside the basic tutorial range. For example, 25 is sent as
			// TUTORIAL_12_END, and anything below the start is sent as TUTORIAL_01_START. The
			// local tutorial step is not changed here.
			seqNo = Mathf.Clamp(seqNo,ConstTutorial.TUTORIAL_01_START,ConstTutorial.TUTORIAL_12_END);
			
			List<int> debugTypeList = new List<int>();
			debugTypeList.Add(ConstDebug.SKIP_TUTORIAL);
			
			List<int> debugValueList = new List<int>();
			debugValueList.Add(seqNo);
			
			NetworkManager.Controller.AddRequest(new MessageDebugRequest(debugTypeList, debugValueList), delegate(BaseMessage _response){
				MessageDebugResponse response = _response as MessageDebugResponse;
				if(response.Result == ResultCode.SUCCESS) {
					this.statusText.Text = string.Format("skip tutorial!! seqNo["+seqNo+"]");
				}
			});
			
			NetworkManager.Controller.PostRequest();
			
		}
		catch{
			//'まあ、つぶす
		}
	}
	
	/// <summary>
	/// Any parsed integer, including zero or negative, is sent as the ticket count. Success is
	/// written to statusText; other results leave it unchanged.
	/// </summary>
	private void OnGachaTicketButton(){
		try{
			int num = int.Parse(this.gachaTicket.Text);
			
			List<int> debugTypeList = new List<int>();
			debugTypeList.Add(ConstDebug.ADD_GACHA_TICKET);
			
			List<int> debugValueList = new List<int>();
			debugValueList.Add(num);
			
			NetworkManager.Controller.AddRequest(new MessageDebugRequest(debugTypeList, debugValueList), delegate(BaseMessage _response){
				MessageDebugResponse response = _response as MessageDebugResponse;
				if(response.Result == ResultCode.SUCCESS) {
					this.statusText.Text = string.Format("add!! gacha ticket["+num+"]");
				}
			});
			
			NetworkManager.Controller.PostRequest();
			
		}
		catch{
			//'まあ、つぶす
		}
	}
	
	/// <summary>
	/// Sends the collection-complete type with value 0 and reports success only. No client cache is
	/// reread afterwards.
	/// </summary>
	private void OnCompleteBookButton(){
		//'図鑑
		try{
			List<int> debugTypeList = new List<int>();
			debugTypeList.Add(ConstDebug.COMPLETE_MONSTER_COLLECTIONS);
			
			List<int> debugValueList = new List<int>();
			debugValueList.Add(0);
			
			NetworkManager.Controller.AddRequest(new MessageDebugRequest(debugTypeList, debugValueList), delegate(BaseMessage _response){
				MessageDebugResponse response = _response as MessageDebugResponse;
				if(response.Result == ResultCode.SUCCESS) {
					this.statusText.Text = string.Format("complete book!!");
				}
			});
			
			NetworkManager.Controller.PostRequest();
		}
		catch{
			//'まあ、つぶす
		}
	}
	
	/// <summary>
	/// Resets the gift card send time on the server with value 0. Only statusText changes on
	/// success.
	/// </summary>
	private void OnResetSendGiftCardInfoButton(){
		//'ギフトカード送信抑制
		try{
			List<int> debugTypeList = new List<int>();
			debugTypeList.Add(ConstDebug.GIFT_CARD_SEND_TIME_RESET);
			
			List<int> debugValueList = new List<int>();
			debugValueList.Add(0);
			
			NetworkManager.Controller.AddRequest(new MessageDebugRequest(debugTypeList, debugValueList), delegate(BaseMessage _response){
				MessageDebugResponse response = _response as MessageDebugResponse;
				if(response.Result == ResultCode.SUCCESS) {
					this.statusText.Text = string.Format("reset gift card send time!!");
				}
			});
			
			NetworkManager.Controller.PostRequest();
		}
		catch{
			//'まあ、つぶす
		}
	}
	
	/// <summary>
	/// Resets friend greeting state with value 0. Like the gift card reset, there is no read-back.
	/// </summary>
	private void OnFriendGreetingButton(){
		//'フレンドあいさつ
		try{
			List<int> debugTypeList = new List<int>();
			debugTypeList.Add(ConstDebug.FRIEND_GREETING_RESET);
			
			List<int> debugValueList = new List<int>();
			debugValueList.Add(0);
			
			NetworkManager.Controller.AddRequest(new MessageDebugRequest(debugTypeList, debugValueList), delegate(BaseMessage _response){
				MessageDebugResponse response = _response as MessageDebugResponse;
				if(response.Result == ResultCode.SUCCESS) {
					this.statusText.Text = string.Format("friend greeting reset!!");
				}
			});
			
			NetworkManager.Controller.PostRequest();
		}
		catch{
			//'まあ、つぶす
		}
	}
	
	private void OnStageClearButton(){
		//'ステージクリア
		try{
			int areaNo = int.Parse(this.clearAreaText.Text);
			
			// Area 0 or above is sent with MISSION_ALL_CLEAR. On success the Mission cache entry
			// is marked expired.
			if(areaNo >= 0)
			{
				List<int> debugTypeList = new List<int>();
				debugTypeList.Add(ConstDebug.MISSION_ALL_CLEAR);
				
				List<int> debugValueList = new List<int>();
				debugValueList.Add(areaNo);
				
				NetworkManager.Controller.AddRequest(new MessageDebugRequest(debugTypeList, debugValueList), delegate(BaseMessage _response){
					MessageDebugResponse response = _response as MessageDebugResponse;
					if(response.Result == ResultCode.SUCCESS) {
						this.statusText.Text = string.Format("stage clear!!");
						
						MessageCacheData.SetExpired(MessageCacheData.Key.Mission);
					}
				});
				
				NetworkManager.Controller.PostRequest();
			}
		}
		catch{
			//'まあ、つぶす
		}
	}

	private void OnStopButton(){
		// The stop, save and play handlers forward directly to AgingManeger's static methods.
		AgingManeger.Stop();
	}

	private void OnSaveButton(){
		AgingManeger.Save();
	}
	
	/// <summary>
	/// Adds a friend on the server. Success is only logged, and the friend list is not reread.
	/// </summary>
	private void OnAddFriendButton(){
		
		NetworkManager.Controller.AddRequest(new MessageDebugAddFriendRequest(), delegate(BaseMessage _response){
			MessageDebugAddFriendResponse response = _response as MessageDebugAddFriendResponse;
			if(response.Result == ResultCode.SUCCESS) {
				
				Debug.Log("You added a friend!");
				
			}
		});
		
		//'特にこの後、フレンドリストは更新はせずにする
		
		NetworkManager.Controller.PostRequest();
		
	}
	
	private void OnPlayButton(){
		AgingManeger.Play();
	}

	private void OnFeverButton(){
		//'FEVERパワー追加
		try{
			int point = int.Parse(this.feverText.Text);
			// Only positive points are sent. The fever status read queued after the debug add
			// refreshes parameters and the fever display, while statusText shows the amount added.
			if(point > 0){
				List<int> debugTypeList = new List<int>();
				debugTypeList.Add(ConstDebug.ADD_FEVER_POINT);
				
				List<int> debugValueList = new List<int>();
				debugValueList.Add(point);
				
				NetworkManager.Controller.AddRequest(new MessageDebugRequest(debugTypeList, debugValueList), delegate(BaseMessage _response){
					MessageDebugResponse response = _response as MessageDebugResponse;
					if(response.Result == ResultCode.SUCCESS) {
						this.statusText.Text = string.Format("add!! fever point["+point+"]");
					}
				});
				
				NetworkManager.Controller.AddRequest(new MessageGetFeverStatusRequest(), delegate(BaseMessage _response){
					MessageGetFeverStatusResponse response = _response as MessageGetFeverStatusResponse;
					if(response.Result == ResultCode.SUCCESS) {
						PlayerDataUtility.PlayerParameter.Setup(response);
						StatusPanel.Instance.SetupFeverStatus();
					}
				});
				
				NetworkManager.Controller.PostRequest();
			}
		}catch{
			//'まあ、つぶす
		}
	}

	private void OnFriendCoinButton(){
		//'友情コイン追加
		try{
			// Positive amounts go through RequestAddResource, which checks positivity again. A
			// parse failure ends the handler in the empty catch.
			int amount = int.Parse(this.friendCoinText.Text);
			if(amount > 0){
				RequestAddResource(ConstResourceType.FRIENDSHIP_COIN, amount);
			}
		} catch {
			//'まあ、つぶす
		}
	}

	private void OnPurpleCoinButton(){
		//'プレミアムコイン追加
		try{
			int amount = int.Parse(this.purpleCoinText.Text);
			if(amount > 0){
				RequestAddResource(ConstResourceType.PURPLE_COIN, amount);
			}
		} catch {
			//'まあ、つぶす
		}
	}

	private void OnCoinMaxNumButton()
	{
	}

	/// <summary>
	/// Queues one add-resources request for a single type and amount, then a read of that same type
	/// whose callback refreshes parameters and the resources display, and posts both. Amounts of
	/// zero or less return before anything is queued.
	/// </summary>
	private void RequestAddResource(int resourceType, int resourceNum)
	{
		if(resourceNum <= 0){
			return;
		}
		
		MessageDebugAddResourcesRequest request = new MessageDebugAddResourcesRequest();
		request.Resources.Add(new MessageResourceInfo(resourceType, resourceNum));
		NetworkManager.Controller.AddRequest(request, delegate(BaseMessage _response){});
		
		List<int> resourcesTypeList = new List<int>();
		resourcesTypeList.Add((int)resourceType);
		
		NetworkManager.Controller.AddRequest(new MessageGetResourcesRequest(resourcesTypeList), delegate(BaseMessage _response){
			MessageGetResourcesResponse response = _response as MessageGetResourcesResponse;
			if(response.Result == ResultCode.SUCCESS) {
				PlayerDataUtility.PlayerParameter.Setup(response);
				StatusPanel.Instance.SetupResources();
			}
		});
		
		NetworkManager.Controller.PostRequest();
	}

	/// <summary>
	/// Saves current favorites. The two delete handlers below remove saved data without reloading,
	/// unlike the profile reset.
	/// </summary>
	private void OnFavoriteButton() 
	{
		MonsterFavoriteUtility.Save();
	}
	
	private void OnDeleteFavorite()
	{
		MonsterFavoriteUtility.Delete();
		this.statusText.Text = string.Format("delete monster favorite!!");

	}
	
	private void OnDeleteTeam()
	{
		MonsterTeamUtility.Delete();
		this.statusText.Text = string.Format("delete monster team!!");
	}

	private void OnLoseMission() 
	{
		// Drops the active mission team's HP to 0, then toggles the panel. This button is shown
		// only while a mission is enabled.
		MissionGlobal.Mission.MyMonsterTeam.SetHP(0);
		this.OnOpenCloseButton();
	}
	
	private void OnWinMission() 
	{
		// Forces the clear through the mission controller and then toggles the panel. Like the
		// lose button, it appears only in non-tutorial mission mode.
		MissionGlobal.Controller.ForceToMissionClear();		// 強制的にクリア
		this.OnOpenCloseButton();
	}

	private void OnSellAllButton()
	{
		// Sells every monster returned by GetMemberExceptTeam(0), passing their uids and the
		// summed SellPrice. For example, two monsters priced 100 and 250 send 350. An empty list
		// queues and posts nothing. The monster status refresh is queued after the sale and before
		// PostRequest.
		List<MonsterInfo> sellList = PlayerDataUtility.PlayerData.PlayerMyMonster.GetMemberExceptTeam(0);
		List<long> monsterIdList = new List<long>();
		int sp = 0;
		foreach (var sellMonsterInfo in sellList) {
			monsterIdList.Add(sellMonsterInfo.Uid);
			sp += sellMonsterInfo.SellPrice;
		}
		if (monsterIdList.Count > 0) {
			NetworkManager.Controller.AddRequest(new MessageSellMonstersRequest(monsterIdList, sp), (_response) => {
				MessageSellMonstersResponse response = _response as MessageSellMonstersResponse;
				if (response == null) return;
				if (response.Result == ResultCode.SUCCESS) {
				}
			});
			
			PlayerUpdater.AddRequestMonsterStatus();
			NetworkManager.Controller.PostRequest();
		}
	}

	private void OnCacheClear()
	{
		// Reports the boolean result of CleanCache, in red on failure.
		if (AssetBundleUtility.CleanCache()) {
			this.statusText.Text = string.Format("cache cleaning succeeded!!");
		} else {
			this.statusText.Text = string.Format("[#ff0000]cache cleaning failed!![#]");
		}
	}

	private void OnUnloadUnusedAssets()
	{
		// The returned operation is not awaited, so unloading may finish after this handler
		// returns.
		Resources.UnloadUnusedAssets();
	}

	private void OnMainTab()
	{
		this.btnPanel[0].BringIn();
		this.btnPanel[1].Dismiss();
		this.btnPanel[2].Dismiss();
	}

	private void OnSubTab()
	{
		this.btnPanel[0].Dismiss();
		this.btnPanel[1].BringIn();
		this.btnPanel[2].Dismiss();
	}

	private void OnLogTab()
	{
		this.btnPanel[0].Dismiss();
		this.btnPanel[1].Dismiss();
		this.btnPanel[2].BringIn();
	}

	private void ClearLogMessage()
	{
		this.errorLogText.Text = string.Empty;
	}

	private void AppendLogMessage(string s)
	{
		if (string.IsNullOrEmpty(s)) { return; }
		// Each non-empty string becomes its own line. Null or empty input, such as a missing last
		// error, adds nothing.
		this.errorLogText.Text += s;
		this.errorLogText.Text += "\n";
	}

	/// <summary>
	/// Requests the party mission map and lists each tile as a 1-based panel number with its
	/// description. For example, tiles [1, 6] print panel[1] with the stairs text and panel[2] with
	/// the gold coin text. A null or failed response leaves mapInfoText unchanged.
	/// </summary>
	private void OnGetMapButton() 
	{
		NetworkManager.Controller.AddRequest(new MessageDebugPartyMissionMapRequest(), (BaseMessage response) => {
			MessageDebugPartyMissionMapResponse res = response as MessageDebugPartyMissionMapResponse;
		
			if(res != null && res.Result == ResultCode.SUCCESS){
				StringBuilder builder = new StringBuilder();
				builder.AppendLine("MapInfo:");
				for (int i = 0 ; i < res.Tiles.Count ; i++ ) {
					builder.AppendLine(string.Format("panel[{0}] : {1}", (i + 1), this.mapPanelDesc[res.Tiles[i]]));
				}
				this.mapInfoText.Text = builder.ToString();
			}
		});

		NetworkManager.Controller.PostRequest();
	}

	private void CheckRevision()
	{
		TextAsset textAsset = Resources.Load("rev") as TextAsset;
		if(textAsset != null){
			// Splits on newline and takes the first line starting with Revision:. Trim also drops
			// a trailing carriage return left by CRLF endings, so a line "Revision: 1234" gives
			// 1234.
			string[] elements = textAsset.text.Split('\n');
			foreach (var element in elements) {
				if(element.StartsWith("Revision:")){
					this.revisionText = element.Replace("Revision:", string.Empty).Trim();
					break;
				}
			}
		
			if(!string.IsNullOrEmpty(this.revisionText)){
				GameObject versionObject = GameObject.Find("Version");
				if(versionObject != null){
					SpriteText spriteText = versionObject.GetComponent<SpriteText>();
					if (spriteText != null) {
						// The revision goes above the label's existing text rather than replacing
						// it.
						spriteText.Text = "rev " + this.revisionText + "\n" + spriteText.Text;
					}
				}
			}
		}
	}

	/// <summary>
	/// Toggles the panel first, then sends the daily bonus debug call. On success it creates a
	/// NewsStatusChecker on this object, whose response is cached under News before the information
	/// menu opens.
	/// </summary>
	private void OnDebugDailyBonus()
	{
		// 強制的にデイリーボーナスを取得可能にする
		this.OnOpenCloseButton();
		NetworkManager.Controller.AddRequest(
			new MessageDebugDailyBonusRequest(),
			(_response) => {
				MessageDebugDailyBonusResponse response = _response as MessageDebugDailyBonusResponse;
				if( response != null && response.Result == ResultCode.SUCCESS ) {
					NewsStatusChecker checker = GameObjectUtility.CreateWithComponent<NewsStatusChecker>(this.gameObject);
					checker.OnReceiveResponse += (MessageGetStatusResponse r) => {
						MessageCacheData.Add(MessageCacheData.Key.News, r);
						InformationMenu.Instance.RequestMenuOpen();
					};
				}
			}
		);
		NetworkManager.Controller.PostRequest();
	}

	/// <summary>
	/// Toggles the panel and sends HEROIC_MISSION twice, each paired with 0. On success it loads
	/// the RaidBossEvent scene asynchronously.
	/// </summary>
	private void OnHeroicMissionButton()
	{
		this.OnOpenCloseButton();
		
		List<int> debugTypeList = new List<int>();
		debugTypeList.Add(ConstDebug.HEROIC_MISSION);
		debugTypeList.Add(ConstDebug.HEROIC_MISSION);
		
		List<int> debugValueList = new List<int>();
		debugValueList.Add(0);
		debugValueList.Add(0);
		NetworkManager.Controller.AddRequest(
			new MessageDebugRequest(debugTypeList, debugValueList),
			(_response) => {
				MessageDebugResponse response = _response as MessageDebugResponse;
				if( response != null && response.Result == ResultCode.SUCCESS ) {
					SceneLoader.Instance.LoadLevelAsync("RaidBossEvent");
				}
			}
		);
		NetworkManager.Controller.PostRequest();
	}
}
