using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LoginSceneTests {

	public LoginSceneTests() {
		Scenes.Start();
	}

	// Job 5: a tap on the login scene's "touch to continue" goes on to the menu.
	[Fact]
	public void TouchToContinueLoadsTheMenu() {
		Application.LoadLevel("s2_LoginScene");
		Host.Step();
		Scenes.Tap("touchToContinue");
		Assert.Equal("s3_MenuScene", Application.loadedLevelName);
	}
}
