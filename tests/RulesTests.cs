/*
 * Checks the sound, particle, ad and level rules through the running game. Most tests note
 * Host.Log's length before acting, then read only the entries written after it through Since.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class RulesTests : GameTest
{
	/// <summary>
	/// Returns the log entries added after the first from entries; with from = 7, entries eight
	/// onward come back.
	/// </summary>
	static string[] Since(int from) => Host.Log.Skip(from).ToArray();

	[Fact]
	public void SoundManagerSkipsEmptySlotsAndKeepsOneMusicTrack()
	{
		SoundManager s = SoundManager.instance;
		// With no click clip, the play-button tap logs no sound line, yet the screen still moves
		// on.
		s.buttonClick = null;
		int from = Host.Log.Count;
		Assert.True(Tap("playButton"));
		Assert.Equal("CHARACTERSELECTION", Boot.Screen);
		Assert.DoesNotContain(Since(from), e => e.StartsWith("sound"));

		from = Host.Log.Count;
		s.PlayBabyCryLoop(true);
		// A second start of the cry loop adds nothing: exactly one "play babyCry" entry follows.
		s.PlayBabyCryLoop(true);
		Assert.Equal(new[] { "play babyCry" }, Since(from));
		// A null heartbeat clip must not stop either call; nothing is asserted about them.
		s.heartBeat = null;
		s.PlayHeartBeatLoop(true);
		s.PlayHeartBeatLoop(false);

		s.PlayBackgroundMusic();
		s.PlayDressUpMusic();
		Assert.False(s.backgroundLoop.isPlaying);
		// Theatre music joins the dress-up music rather than replacing it; background music then
		// stops both.
		s.PlayOperationTheatreMusic();
		Assert.True(s.babyDressUp.isPlaying && s.operationSceneSound.isPlaying && !s.backgroundLoop.isPlaying);
		s.PlayBackgroundMusic();
		Assert.True(s.backgroundLoop.isPlaying && !s.babyDressUp.isPlaying && !s.operationSceneSound.isPlaying);
	}

	[Fact]
	public void ParticlesLastTheirTime()
	{
		RectTransform at = (RectTransform)Part("playButton").transform;
		int count = Engine.Objects().Count();
		ParticleManager.instance.ShowParticle(at, "confetti");
		// An unknown particle name creates no object.
		Assert.Equal(count, Engine.Objects().Count());

		ParticleManager.instance.ShowParticle(at, "sparkle");
		ParticleManager.instance.ShowParticle(at, "smoke");
		GameObject hit = ParticleManager.instance.GenerateHitParticles(at);
		// Smoke lasts 0.26 to 0.32 s, hit particles 0.96 to 1.02 s, sparkle 1.92 to 2.02 s.
		Wait(0.26f);
		Assert.NotNull(Host.Find("smoke(Clone)"));
		Wait(0.06f);
		Assert.Null(Host.Find("smoke(Clone)"));
		Wait(0.64f);
		Assert.True(hit != null);
		Wait(0.06f);
		Assert.True(hit == null);
		Wait(0.9f);
		Assert.NotNull(Host.Find("sparkle(Clone)"));
		Wait(0.1f);
		Assert.Null(Host.Find("sparkle(Clone)"));
	}

	[Fact]
	public void AdMobReloadsClosedAdsAndBuildsTheChosenBanner()
	{
		InterstitialAd shown = ShowAdmobMethods.interstitial;
		int from = Host.Log.Count;
		ShowAdmobMethods.instance.ShowAdmobInterstitial();
		Assert.Equal(new[] { "ad interstitial shown interstitial-id", "ad interstitial loaded interstitial-id" }, Since(from));
		Assert.NotSame(shown, ShowAdmobMethods.interstitial);
		Assert.True(ShowAdmobMethods.interstitial.IsLoaded());

		from = Host.Log.Count;
		ShowAdmobMethods.instance.ShowAdmobRewardedVideo();
		Assert.Equal(new[] { "ad rewarded video shown", "ad rewarded video loaded rewarded-video-id" }, Since(from));
		Assert.True(ShowAdmobMethods.rewardedVideoAd.IsLoaded());

		Boot.Start(seed: 1);
		Object.FindObjectOfType<ShowAdmobMethods>().bannerPosition = BannerPostion.Bottom;
		Wait(1f);
		ShowAdmobMethods.RequestBanner();
		Assert.Equal("ad banner banner-id at Bottom", Host.Log.Last());
		// With setupBanner off, a banner request logs nothing.
		ShowAdmobMethods.instance.setupBanner = false;
		from = Host.Log.Count;
		ShowAdmobMethods.RequestBanner();
		Assert.Empty(Since(from));
	}

	[Fact]
	public void LevelsMoveUpOnlyFromTheLevelBeforeForTheFirstThreeCharacters()
	{
		// Characters 0 and 2 go from 5 to 6; character 1 stays at 4 and 7; character 3 stays at 5.
		foreach (var (character, level, after) in new[] { (0, 5, 6), (2, 5, 6), (1, 4, 4), (1, 7, 7), (3, 5, 5) })
		{
			Open(GameScene.BABYDRESSUP, character, level);
			Assert.True(Tap("pacifier0"));
			Assert.Equal(after, Level(character));
		}
	}
}
