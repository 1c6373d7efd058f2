/*
 * Starts each test at the menu and feeds the game SDK answers and button clicks as host commands.
 * It then checks the Android calls and links the host printed, the coins saved to prefs and the
 * console text.
 */
using Xunit;

public class AlvaraTests : Game
{
	/// <summary>
	/// Prefix of every printed Android call to the SDK's main activity; the assertions add the
	/// method name and its arguments.
	/// </summary>
	const string sdk = "AndroidJavaClass com.example.zplayhtunitydemo.MainActivity.";

	[Fact]
	public void TheSdkAnswersReachTheGame()
	{
		StartAtMenu();
		// Sending Init and then InitComplete ok leads to the two calls below, the init with 0 and
		// the recommend screen with 1.
		Do("send Alvara Init", "send Alvara InitComplete ok");
		Assert.Contains(sdk + "AlvaraHTInit(com.unity3d.player.UnityPlayer.currentActivity, 0, Alvara)", Output);
		Assert.Contains(sdk + "AlvaraHTShowRecommend(com.unity3d.player.UnityPlayer.currentActivity, 1, Alvara)", Output);
		// Only the coin entry is checked: its value of 30 is saved under Coin, starting from the
		// fresh save's zero.
		Do("send Alvara onGetRewardsSuccess [{\"awardType\":\"coin\",\"value\":\"30\"},{\"awardType\":\"gem\",\"value\":\"5\"}]");
		Assert.Equal(30, UnityEngine.PlayerPrefs.GetInt("Coin"));
		// The second task has only an eventId, yet it is reported just like the full first task.
		Do("send Alvara onGetTaskListSuccess [{\"taskType\":\"play\",\"eventId\":\"e1\",\"value\":\"1\"},{\"eventId\":\"e2\"}]");
		Assert.Contains(sdk + "AlvaraHTReportingTasks(com.unity3d.player.UnityPlayer.currentActivity, e1, Alvara)", Output);
		Assert.Contains(sdk + "AlvaraHTReportingTasks(com.unity3d.player.UnityPlayer.currentActivity, e2, Alvara)", Output);
		Do("send Alvara onShowFail no ad");
		Assert.Equal("show fail", Text("TextConsole"));
		Assert.Contains(sdk + "showLog(no ad)", Output);
	}

	[Fact]
	public void TheLeaderboardShowsTheBestScoreAndTheLinksOpen()
	{
		StartAtMenu();
		Do("click ButtonPlay");
		// One cleared jump scores 1 and the short fall ends the round, so the leaderboard reports
		// and shows a best score of 1.
		JumpOver();
		FallShort();
		Do("click ButtonLeaderboard");
		Assert.Contains("Social.ReportScore 1 to YOUR_ANDROID_LEADERBOARD_ID", Output);
		Assert.Contains("Leaderboard YOUR_ANDROID_LEADERBOARD_ID: best score 1", Output);
		Do("click ButtonFanpage", "click ButtonGplus", "click ButtonFacebook");
		Assert.Contains("Application.OpenURL https://www.facebook.com/examplestudio/", Output);
		Assert.Contains("Application.OpenURL https://plus.google.com/share?url=https://play.google.com/store/apps/details?id=com.example.tinychick", Output);
		Assert.Contains("Application.OpenURL https://www.facebook.com/sharer/sharer.php?u=https://play.google.com/store/apps/details?id=com.example.tinychick", Output);
		Do("click ButtonHome", "wait 0.5");
	}
}
