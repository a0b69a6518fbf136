using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;
using Xunit;

// Ads, rating and promotions through the game's own observers (UniRateObserver, ApplifierObserver under
// Observer, PlayHavenObserver) on the vendor stand-ins, none of which has anything to show here.
public class AdsTests
{
	static GameObject Observers()
	{
		TestPlayer.Start();
		StaticMessage.Init("ja");
		HomeTests.Residents();
		var root = GameObject.Find("Observer");
		root.AddComponent<Observer>();
		root.AddComponent<ApplifierObserver>();
		root.AddComponent<PlayHavenObserver>();
		return root;
	}

	// A cleared mission's end as MissionResultMenu runs it, for a player the server shows ads to: the mission counts
	// toward the rating prompt (set up as HomeMenu does), the prompt is asked and its callback runs, then the
	// mandatory level_complete ad has no offer to show, so it is skipped and the game's callback still runs.
	[Fact]
	public void ClearedMissionGoesOnPastTheRatingPromptAndTheMandatoryAd()
	{
		Observers();
		PlayerDataUtility.PlayerParameter.Setup(new MessageGetPlayerStatusResponse(0, 12, 0, 50, "Player", true, 60, 0, 0));
		Assert.True(PlayerDataUtility.PlayerParameter.ShowAds);
		UniRateObserver.Instance.Setup();
		int missions = UniRate.Instance.eventCount;
		var steps = new List<string>();

		UniRateObserver.Instance.IncrementMissionCount();
		UniRateObserver.Instance.PromptForRating(() => {
			steps.Add("rating");
			Observer.Instance.ShowMandatoryAd("level_complete", () => steps.Add("next"));
		});
		Assert.Equal(new[] { "rating", "next" }, steps);
		Assert.Equal(missions + 1, UniRate.Instance.eventCount);
	}

	// A PlayHaven request (the information menu's "more games") holds the game busy (NowConnecting) until PlayHaven
	// answers; the stand-in's "no content" ends it, and a request's callback hears it as an error.
	[Fact]
	public void PlayHavenRequestWithNoContentLeavesTheGameFree()
	{
		Observers();
		PlayHavenObserver.Instance.MoreGamesRequest();
		Assert.False(NowConnecting.IsBusy);

		var results = new List<PlayHavenObserver.Result>();
		PlayHavenObserver.Instance.ContentRequest("main_menu", results.Add);
		Assert.Equal(new[] { PlayHavenObserver.Result.Error }, results);
	}
}
