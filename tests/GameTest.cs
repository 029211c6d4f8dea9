using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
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

	static readonly List<KeyValuePair<FieldInfo, object>> statics = new List<KeyValuePair<FieldInfo, object>>();

	/// <summary>
	/// Every test is a new process to the game: its static fields are put back as they were when
	/// the game's classes were first loaded.
	/// </summary>
	static GameTest()
	{
		foreach (Type type in typeof(GUI2D).Assembly.GetTypes())
		{
			if (type.ContainsGenericParameters)
				continue;
			RuntimeHelpers.RunClassConstructor(type.TypeHandle);
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!field.IsLiteral && !field.IsInitOnly)
					statics.Add(new KeyValuePair<FieldInfo, object>(field, Copy(field.GetValue(null))));
			}
		}
	}

	protected GameTest()
	{
		ResetStatics();
	}

	void ResetStatics()
	{
		foreach (var pair in statics)
			pair.Key.SetValue(null, Copy(pair.Value));
		// GhostData takes its folder once, when first used: this launch's save folder.
		typeof(GhostData).GetField("file", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, dir + "/GhostDatas_");
	}

	static object Copy(object value)
	{
		if (value is Array array)
			return array.Clone();
		if (value is IList list && value.GetType().IsGenericType)
			return Activator.CreateInstance(value.GetType(), list);
		return value;
	}

	protected void Launch()
	{
		Program.Start(dir);
	}

	/// <summary>
	/// A new process on the same save folder.
	/// </summary>
	protected void Relaunch()
	{
		ResetStatics();
		Launch();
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

	/// <summary>
	/// Skips the first missions of the open mission screen, each paid for and confirmed.
	/// </summary>
	protected void SkipMissions(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Run("tap mission" + i + "/btn_skip");
			Run("tap YesNoGUI/btn_ok");
			Run("wait 2");
		}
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
