using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;
using Xunit;

public class MonsterBoxTests
{
	// The box sorted by level puts the highest level first; equal levels go by rarity, then the newest.
	[Fact]
	public void LevelOrderPutsHighestLevelFirstThenRarity()
	{
		TestPlayer.Start();
		MenuPlayer.LoadTables();
		var box = MenuPlayer.WithMonsters(
			new long[] { 1, 1001, 5, 100 }, new long[] { 2, 1001, 12, 100 }, new long[] { 3, 6019, 5, 100 }).PlayerMyMonster;
		Assert.True(box.MyMonsterInfoList[3].Rarity > box.MyMonsterInfoList[1].Rarity);

		var list = new List<MonsterInfo>(box.MyMonsterInfoList.Values);
		MonsterMenuUtility.Sort(list, MonsterMenuSortOrder.Level);

		Assert.Equal(new long[] { 2, 3, 1 }, list.ConvertAll(m => m.Uid).ToArray());
	}

	// Favourites outlive a restart, but those of monsters no longer in the box are dropped on saving.
	[Fact]
	public void FavouritesAreSavedForMonstersStillInTheBox()
	{
		TestPlayer.Start();
		MenuPlayer.LoadTables();
		MenuPlayer.WithMonsters(new long[] { 1, 1001, 5, 100 }, new long[] { 2, 2001, 5, 100 });
		new GameObject("Observer").AddComponent<Observer>();
		MonsterFavoriteUtility.Add(2);
		MonsterFavoriteUtility.Add(99);
		MonsterFavoriteUtility.Save();

		UnityPlayer.Restart();
		new GameObject("Observer").AddComponent<Observer>();

		Assert.True(MonsterFavoriteUtility.Contains(2));
		Assert.False(MonsterFavoriteUtility.Contains(99));
		Assert.False(MonsterFavoriteUtility.Contains(1));
	}

	// The ten teams are written and read back; a damaged file gives no teams rather than wrong ones.
	[Fact]
	public void TeamsAreSavedAndADamagedFileIsIgnored()
	{
		TestPlayer.Start();
		string path = Path.Combine(FilePathUtility.persistentDataPath, "teams.txt");
		var teams = new MonsterTeamCollection();
		for (int i = 0; i < MonsterTeamUtility.MAX_TEAM_NUM; i++)
			teams.Data.Add(i, new GenericPair<long, List<long>>(i + 1, new List<long> { i + 1, 0, 7, 0, 0 }));
		teams.Save(path);

		MonsterTeamCollection loaded = MonsterTeamCollection.Load(path);
		Assert.Equal(MonsterTeamUtility.MAX_TEAM_NUM, loaded.Data.Count);
		Assert.Equal(4L, loaded.Data[3].A);
		Assert.Equal(new List<long> { 4, 0, 7, 0, 0 }, loaded.Data[3].B);

		File.WriteAllLines(path, new[] { "1,2,3,0,0,1" });
		Assert.Null(MonsterTeamCollection.Load(path));
	}

	// The synthesis preview adds each material's experience and costs 70 gold a target level plus 100 a material.
	[Fact]
	public void SynthesisPreviewSumsMaterialsAndPricesByLevel()
	{
		TestPlayer.Start();
		MenuPlayer.LoadTables();
		var box = MenuPlayer.WithMonsters(
			new long[] { 1, 1001, 8, 100 }, new long[] { 2, 1001, 3, 100 }, new long[] { 3, 2001, 1, 100 }).PlayerMyMonster;

		int one = box.PreviewExp(1, new List<long> { 2 });
		int two = box.PreviewExp(1, new List<long> { 2, 3 });
		Assert.True(one > 0);
		Assert.Equal(one + box.PreviewExp(1, new List<long> { 3 }), two);
		Assert.Equal(8 * 70 + 2 * 100, box.PreviewGoldCoin(1, new List<long> { 2, 3 }));
		Assert.Equal(0, box.PreviewGoldCoin(1, new List<long>()));
	}

	// A monster dragged over the evolve target moves the drop marker there; a drag cancelled over it (as the
	// evolve menu cancels one when it closes) puts the marker back on standby.
	[Fact]
	public void CancelledDragOverTheEvolveTargetPutsTheMarkerBack()
	{
		TestPlayer.Start();
		MonsterMenuCommon common = TeamTests.ButtonPool();
		var target = HomeTests.Add<DDSetEvolveTarget>("ButtonTarget");
		target.gameObject.AddComponent<BoxCollider>();
		target.transform.position = new Vector3(1f, 2f, 0f);
		UnityPlayer.RunFrames(1);
		Transform marker = common.transform.Find("DragEnterMarker(Clone)");

		var button = common.FreeButton.GetComponent<UIButton>();
		button.IsDraggable = true;
		var ptr = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.PRESS };
		button.OnInput(ref ptr);
		ptr = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.DRAG, hitInfo = new RaycastHit { collider = target.collider } };
		button.OnInput(ref ptr);
		Assert.Equal(new Vector3(1f, 2f, -0.2f), marker.localPosition);

		MonsterMenuCommon.Instance.CancelDrag();
		Assert.Equal(MenuVector.standbyPos, marker.localPosition);
	}

	static GameObject[] Slots(string name, Component parent)
	{
		return JobPlayer.Parts<Transform>(name, parent, 5).Select(part => part.gameObject).ToArray();
	}

	// The evolve menu as its scene holds it: the target slot it drops a monster on, five material slots, a page of
	// five box slots with their covers, the warnings, the explanation and the evolve button.
	static MonsterEvolveMenu EvolveMenu()
	{
		var menu = HomeTests.Add<MonsterEvolveMenu>("MonsterEvolveMenu");
		var target = JobPlayer.Part<DDSetEvolveTarget>("ButtonTarget", menu);
		target.gameObject.AddComponent<BoxCollider>();
		target.Menu = menu.gameObject;
		menu.targetPos = target.gameObject;
		menu.teamPos = Slots("ButtonBG", menu);
		menu.reservePos = Slots("Button", menu);
		menu.blackPanel = Slots("BlackPanel", menu);
		menu.blackOut = Slots("BlackOut", menu);
		menu.emptyButton = Slots("EmptyButton", menu);
		menu.questionButton = Slots("QuestionButton", menu);
		menu.pageButton = new UIButton[0];
		menu.warningLevel = JobPlayer.Part<UIPanel>("WarningLevel", menu);
		menu.warningCoin = JobPlayer.Part<UIPanel>("WarningCoin", menu);
		menu.explainPanel = JobPlayer.Part<UIPanel>("ExplainPanel", menu);
		menu.synthesisButton = HomeTests.Button("EvolveButton", menu.transform, menu, "OnButton");
		JobPlayer.Fill(menu);
		return menu;
	}

	// The evolve menu's monster buttons are off while an evolution is asked; one the server does not answer,
	// given up with the error dialog's Close (offered in the tutorial), gives them back.
	[Fact]
	public void FailedEvolutionEnablesTheMonsterButtonsAgain()
	{
		var server = ServerExchangeTests.StartServer();
		try
		{
			FirstScene.Boot(server);
			JobPlayer.SyncPlayer();
			// 5007 at its evolution level 40 with its materials at theirs, and the 15,000 gold it costs
			var box = new List<MessageMonsterInfo>();
			foreach (int[] m in new[] { new[] { 11, 5007, 40 }, new[] { 12, 1002, 10 }, new[] { 13, 2001, 15 }, new[] { 14, 3028, 20 } })
				box.Add(new MessageMonsterInfo(m[0], m[1], m[2], 0, 1, 100, 0, 0, 100));
			PlayerDataUtility.PlayerData.PlayerMyMonster.Create(new MessageGetMonstersResponse(0, box));
			PlayerDataUtility.PlayerParameter.Setup(new MessageGetResourcesResponse(0, new List<MessageResourceInfo> { new MessageResourceInfo(ConstResourceType.GOLD_COIN, 15000) }));
			TeamTests.ButtonPool();
			MonsterEvolveMenu menu = EvolveMenu();
			UnityPlayer.RunFrames(1);
			menu.RequestMenuOpen();
			MonsterIconButton monster = null;
			Assert.True(UnityPlayer.RunUntil(() => (monster = menu.GetComponentsInChildren<MonsterIconButton>().FirstOrDefault(b => b.MyMonsterInfo.Uid == 11)) != null));

			// 5007 dragged onto the target takes its materials from the box; the evolution then goes unanswered
			var ptr = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.PRESS };
			monster.button.OnInput(ref ptr);
			ptr = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.DRAG, hitInfo = new RaycastHit { collider = menu.targetPos.collider } };
			monster.button.OnInput(ref ptr);
			ptr.evt = POINTER_INFO.INPUT_EVENT.RELEASE;
			monster.button.OnInput(ref ptr);
			server.Stop();
			Observer.TutorialStatus.TutorialPlaying = true;
			HomeTests.Tap(menu.synthesisButton);
			FirstScene.Answer(1);
			ModalDialogS error = ModalDialog.Error;
			Assert.True(UnityPlayer.RunUntil(() => error.IsOpen && !error.panel.IsTransitioning));
			Assert.False(monster.button.controlIsEnabled);
			HomeTests.Tap(error.buttons[2]);
			Assert.True(UnityPlayer.RunUntil(() => !error.IsOpen && !ServerConnection.IsBusy));
			Assert.True(monster.button.controlIsEnabled);
		}
		finally
		{
			server.Stop();
		}
	}
}

public class PvpTeamTests
{
	// PvP team: a monster in the PvP team counts as a team member in the box, and keeps its place when it evolves.
	[Fact]
	public void PvpTeamMemberIsKeptThroughEvolution()
	{
		TestPlayer.Start();
		MenuPlayer.LoadTables();
		var box = MenuPlayer.WithMonsters(new long[] { 1, 1001, 5, 100 }, new long[] { 2, 2001, 5, 100 }).PlayerMyMonster;
		new GameObject("Observer").AddComponent<Observer>();
		MessageCacheData.MyFormation = new Dorbetor.PELRILIO.DragonFever.Protocol.MessageGetFormationResponse();
		PlayerPvpInfo.ResetTeam();
		PlayerPvpInfo.WithPvpTeamInfo(team => team.Monsters.Add(new Dorbetor.PELRILIO.DragonFever.Protocol.MessagePvpTeamMonsterInfo(0, 0, 2)));

		Assert.True(box.AllMember.Find(m => m.Uid == 2).TeamMember);
		Assert.False(box.AllMember.Find(m => m.Uid == 1).TeamMember);

		PlayerPvpInfo.MonsterEvolved(2, 7);
		Assert.True(PlayerPvpInfo.IsTeamMember(7));
		Assert.False(PlayerPvpInfo.IsTeamMember(2));
	}
}
