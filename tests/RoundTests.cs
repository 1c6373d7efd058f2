/*
 * Plays rounds through host commands and direct Player steps. It checks scoring per jump, charging
 * and launching, platform hits, the round summary with retry and home, and when an interstitial is
 * shown.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : Game
{
	[Fact]
	public void LandedJumpsScoreOneOrThreeOverTwoPlatforms()
	{
		StartAtMenu();
		Do("click ButtonPlay");
		Assert.Null(Find("MainMenu"));
		Assert.Equal("0", Text("TextScore"));
		Assert.NotNull(Find("BoxTutorial"));
		Do("wait 1");
		// After the first platforms slide in, exactly one is ahead of the chick.
		Assert.Single(PlatformsAhead());
		bool bonusSeen = false;
		// Jumps are repeated, up to 40, until a pair of platforms appears; a single one scores 1
		// and a pair scores 3.
		for (int jump = 0; jump < 40 && !bonusSeen; jump++)
		{
			int before = int.Parse(Text("TextScore"));
			Do("wait 1");
			bonusSeen = PlatformsAhead().Length == 2;
			JumpOver();
			Assert.Equal(before + (bonusSeen ? 3 : 1), int.Parse(Text("TextScore")));
			Assert.Null(Find("BoxTutorial"));
		}
		Assert.True(bonusSeen);
	}

	[Fact]
	public void HoldingChargesAndReleasingLaunches()
	{
		StartAtMenu();
		Do("click ButtonPlay", "wait 1");
		// The mouse is held for 40 frames; the dots then match every second position of a power-35
		// trajectory, and releasing removes them.
		Player.Step(mouseDown: true);
		for (int i = 0; i < 40; i++)
			Player.Step();
		Assert.Equal(Chick.GetPositions(35).Count / 2, Object.FindObjectsOfType<MultiSprite>().Count(s => s.gameObject.name == "Dot(Clone)"));
		Player.Step(mouseUp: true);
		Assert.Null(Find("Dot(Clone)"));
		Assert.Contains("AudioSource plays SfxJump", Output);
	}

	[Fact]
	public void TouchingEitherPartOfAPlatformIsAHit()
	{
		StartAtMenu();
		Do("click ButtonPlay", "wait 1");
		Platform platform = PlatformsAhead()[0];
		platform.transform.position = new Vector3(0f, 5.4f, 0f);
		// The platform is put at x 0 with its upper part at y 1 and its lower part at y -1.
		platform.Set(1f, -1f);
		Chick chick = Object.FindObjectsOfType<Chick>()[0];
		chick.transform.position = new Vector3(0f, -0.5f, 0f);
		Assert.False(platform.Collide(chick));
		chick.transform.position = new Vector3(0f, 0f, 0f);
		// At y 0 the chick counts as touching the upper part; at y -1.2 it is below -1 and touches
		// the lower part.
		Assert.True(platform.Collide(chick));
		chick.transform.position = new Vector3(0f, -1.2f, 0f);
		Assert.True(platform.Collide(chick));
		chick.transform.position = new Vector3(0.62f, -1.2f, 0f);
		// At x 0.62 the horizontal check alone returns false, whatever the height.
		Assert.False(platform.Collide(chick));
		Assert.Equal(-1f, platform.transform.FindChild("Bottom").position.y, 3);
	}

	[Fact]
	public void SummaryCountsTheCoinsThenRetriesAndGoesHome()
	{
		StartAtMenu();
		Do("click ButtonPlay");
		JumpOver();
		FallShort();
		Assert.Equal("1", Text("TextScoreValue"));
		Assert.Equal("1", Text("TextBestValue"));
		Assert.NotNull(Find("IconNew"));
		Assert.Equal(1f, Find("Summary(Clone)").GetComponent<CanvasGroup>().alpha);
		Assert.Equal("1", Text("Summary(Clone)/BoxScore/TextCoinValue"));
		Assert.Equal("", Text("Summary(Clone)/BoxScore/TextCoinIncrement"));
		Assert.Equal(1, PlayerPrefs.GetInt("Coin"));
		// A zero fade time sets the alpha at once, and Update then leaves it at 0.5.
		Find("Summary(Clone)").GetComponent<UITween>().FadeTo(0.5f, 0);
		Do("wait 0.02");
		Assert.Equal(0.5f, Find("Summary(Clone)").GetComponent<CanvasGroup>().alpha);

		Do("click ButtonRetry", "wait 0.5");
		Assert.Null(Find("MainMenu"));
		Assert.NotNull(Find("BoxScore"));
		FallShort();
		// The retried round scores 0, so the best stays 1 and the new-best icon is gone.
		Assert.Equal("1", Text("TextBestValue"));
		Assert.Null(Find("IconNew"));
		Do("click ButtonHome", "wait 0.5");
		Assert.NotNull(Find("ButtonPlay"));
	}

	[Fact]
	public void AnInterstitialShowsAtTheFifthGameOver()
	{
		StartAtMenu();
		Do("click ButtonPlay");
		// The game ends up to five times until an interstitial is printed; the next game over
		// after it shows none.
		for (int gameOver = 0; gameOver < 5 && !Output.Contains("interstitial"); gameOver++)
		{
			FallShort();
			if (!Output.Contains("interstitial"))
				Do("click ButtonRetry", "wait 0.5");
		}
		Assert.Contains("YumiMobi: interstitial shown", Output);
		Do("click ButtonRetry", "wait 0.5");
		ClearOutput();
		FallShort();
		Assert.DoesNotContain("interstitial", Output);
		Do("click ButtonHome", "wait 0.5");
	}
}
