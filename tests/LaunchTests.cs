/*
 * Checks the first-launch benchmark: it measures for several seconds in scene 0, stores
 * BenchmarkScore and sets the Shadows choice from it, then loads scene 1 and the garage. A later
 * launch reuses the stored score, and a device model set before the benchmark ends takes a fixed
 * score at once.
 */
using UnityEngine;
using Xunit;

public class LaunchTests : GameTest
{
	[Fact]
	public void FirstLaunchRunsTheBenchmarkSetsShadowsAndOpensTheMenu()
	{
		Launch();
		Assert.Equal(0, Application.loadedLevel);
		Run("wait 3");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(0, PlayerPrefs.GetInt("BenchmarkScore", 0));

		Run("wait 5");
		// 60 frames a second for five seconds, with shadows and render textures supported.
		Assert.InRange(PlayerPrefs.GetInt("BenchmarkScore", 0), 290, 310);
		Assert.True(User.Shadows);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Contains("[GarageGUI]", Screen());
	}

	[Fact]
	public void WeakDeviceBenchmarkTurnsShadowsOff()
	{
		Launch();
		SystemInfo.supportsShadows = false;
		SystemInfo.supportsRenderTextures = false;
		Run("wait 8");
		// Without shadow or render-texture support the score lands near 75 rather than 300, and
		// shadows stay off.
		Assert.InRange(PlayerPrefs.GetInt("BenchmarkScore", 0), 70, 80);
		Assert.False(User.Shadows);
	}

	[Fact]
	public void NextLaunchSkipsTheBenchmark()
	{
		Launch();
		Run("wait 8");
		int score = PlayerPrefs.GetInt("BenchmarkScore", 0);

		Launch();
		Run("wait 2");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(score, PlayerPrefs.GetInt("BenchmarkScore", 0));
	}

	[Fact]
	public void KnownDeviceTakesItsStoredScore()
	{
		Launch();
		SystemInfo.deviceModel = "GT-I930";
		Run("wait 2");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(120, PlayerPrefs.GetInt("BenchmarkScore", 0));
		Assert.False(User.Shadows);
	}
}
