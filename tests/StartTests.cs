using UnityEngine;
using Xunit;

public class StartTests : Game
{
	[Fact]
	public void FirstStartPlaysTheDemoUntilSkipped()
	{
		Start(fresh: true);
		Do("wait 1");
		Assert.Equal("Instruction", Text("TextDemo"));
		Do("wait 1.2");
		Assert.Equal("Tap and hold", Text("TextDemo"));
		Assert.NotNull(GameObject.Find("Dot(Clone)"));
		Do("click ButtonSkipDemo");
		Assert.NotNull(GameObject.Find("ButtonPlay"));
		Assert.Null(GameObject.Find("Demo(Clone)"));
	}
}
