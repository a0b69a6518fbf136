using Dorbetor.PELRILIO.DragonFever.Client;
using UnityEngine;
using Xunit;

public class EzguiTests
{
	// The tutorial window of a menu: its panel comes in, its message types itself out, and its button (which
	// invokes OnButton) closes it only once the message is out; the window goes when the panel has left.
	[Fact]
	public void TutorialWindowClosesByItsButtonOnceItsMessageIsOut()
	{
		TestPlayer.Start();
		StaticMessage.Init("ja");
		var window = new GameObject("TutorialInMenu").AddComponent<TutorialInMenu>();
		window.panel = new GameObject("Panel").AddComponent<UIPanel>();
		window.panel.transform.parent = window.transform;
		window.message = new GameObject("Message").AddComponent<SpriteText>();
		window.message.transform.parent = window.panel.transform;
		var button = new GameObject("OkButton").AddComponent<UIButton>();
		button.transform.parent = window.panel.transform;
		button.scriptWithMethodToInvoke = window;
		button.methodToInvoke = "OnButton";

		UnityPlayer.RunFrames(3);
		Assert.True(window.panel.IsTransitioning);
		HomeTests.Tap(button);
		Assert.True(UnityPlayer.RunUntil(() => window.message.Text == "TUTORIAL_DESC_ATTR3" && !window.message.IsDialogueUpdating));
		Assert.True(window);

		HomeTests.Tap(button);
		Assert.True(window.panel.IsTransitioning);
		Assert.True(UnityPlayer.RunUntil(() => !window));
	}
}
