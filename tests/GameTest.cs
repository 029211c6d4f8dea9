using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the host on a fresh save folder, as a player's first launch, and drives it with the
/// host's own typed commands.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected void Launch()
	{
		Program.Start(dir);
	}

	/// <summary>
	/// A launch past the splash, with the benchmark and the new-version notice already seen.
	/// </summary>
	protected void LaunchToGarage()
	{
		Launch();
		PlayerPrefs.SetInt("BenchmarkScore", 200);
		PlayerPrefs.SetString("Version", Application.version);
		Run("wait 2");
		Assert.Equal(1, Application.loadedLevel);
		Run("wait 1");
	}

	protected string Run(string command)
	{
		return Program.Run(command);
	}

	protected string Screen()
	{
		return Program.Run("screen");
	}

	public void Dispose()
	{
		EngineLoop.Reset();
		if (Directory.Exists(dir))
			Directory.Delete(dir, true);
	}
}
