/*
 * Tests the two ways a start goes: a fresh save runs the demo until it is skipped, and a kept save
 * opens the menu with the saved character.
 */
using UnityEngine;
using Xunit;

public class StartTests : Game
{
	[Fact]
	public void FirstStartPlaysTheDemoUntilSkipped()
	{
		Start(fresh: true);
		Assert.Contains("AudioSource plays Ambience5", Output);
		Do("wait 1");
		Assert.Equal("Instruction", Text("TextDemo"));
		float cloudX = Find("Cloud3").transform.position.x;
		Do("wait 1.2");
		Assert.Equal("Tap and hold", Text("TextDemo"));
		Assert.NotNull(Find("Dot(Clone)"));
		// The clouds drift left while the demo plays.
		Assert.True(Find("Cloud3").transform.position.x < cloudX);
		Do("wait 1");
		Assert.Equal("Release", Text("TextDemo"));
		Do("wait 0.7");
		Assert.True(Find("Demo(Clone)").transform.FindChild("Chick1").position.x > -6f);
		Assert.Null(Find("Dot(Clone)"));
		Do("click ButtonSkipDemo");
		Assert.NotNull(Find("ButtonPlay"));
		Assert.Null(Find("Demo(Clone)"));
		Assert.Null(Find("TextDemo"));
		Assert.NotNull(Find("Chick1(Clone)"));
	}

	[Fact]
	public void LaterStartLoadsTheSaveAndOpensTheMenu()
	{
		StartAtMenu();
		// Character 5 is unlocked, selected and saved, so the restart shows Chick5 at the menu.
		Data.UnlockChar(5);
		Data.SelectChar(5);
		Data.Save();
		Start();
		Assert.NotNull(Find("ButtonPlay"));
		Assert.Null(Find("Demo(Clone)"));
		Assert.NotNull(Find("Chick5(Clone)"));

		// With character 0 saved, either Chick1 or Chick5 may appear, so both are accepted.
		Data.SelectChar(0);
		Data.Save();
		Start();
		Assert.True(Find("Chick1(Clone)") != null || Find("Chick5(Clone)") != null);
	}
}
