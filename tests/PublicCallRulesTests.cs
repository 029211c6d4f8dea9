/*
 * Pins down edge cases of single game calls: RC4's per-character shift, ZZRandom's seeded and
 * repeating sequence, the ghost store's pruning and first-load copy, CoreManager's review parsing
 * and no-adapter fallbacks, and the fallback from a disabled saved language. Tests call these
 * directly after a launch and read PlayerPrefs, files and the captured log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches that the public calls rest on.
/// </summary>
public class PublicCallRulesTests : GameTest
{
	/// <summary>
	/// The line each CoreManager call logs when it is built without an adapter.
	/// </summary>
	const string NoAdapter = "There is no coreAdapter attached!";

	[Fact]
	public void RC4RepeatsAKeyShorterThanTheTextAndWrapsPastTheLastChar()
	{
		string hidden = RC4.Encrypt("ab", "hello\uffff");
		Assert.Equal(new string(new[] { (char)('h' + 'a'), (char)('e' + 'b'), (char)('l' + 'a'), (char)('l' + 'b'), (char)('o' + 'a'), (char)('b' - 1) }), hidden);
		Assert.Equal("hello\uffff", RC4.Decrypt("ab", hidden));
	}

	[Fact]
	public void ZZRandomReplaysTheSequenceOfItsSeedAndStartsOverAfter5000Draws()
	{
		ZZRandom random = new ZZRandom(5), same = new ZZRandom(5), other = new ZZRandom(4);
		float first = random.Value();
		Assert.Equal(first, same.Value());
		Assert.NotEqual(first, other.Value());
		float second = random.Range(0f, 1f);
		// The second draw is mapped into the range 10 to 20 as 10 + v × 10.
		Assert.Equal(10f + second * 10f, same.Range(10f, 20f), 4);
		for (int i = 2; i < 5000; i++)
			random.Value();
		// After 5000 draws in all, the sequence starts again with the first value.
		Assert.Equal(first, random.Value());
		Assert.Equal(second, random.Value());

		// Other random calls go on as if it had never been made.
		UnityEngine.Random.seed = 7;
		float next = UnityEngine.Random.value;
		UnityEngine.Random.seed = 7;
		new ZZRandom(5);
		Assert.Equal(next, UnityEngine.Random.value);
	}

	[Fact]
	public void CheckForMaxGhostDatasKeepsTheFiftyAroundTheStoredAverage()
	{
		Launch();
		string file = PublicCallsTests.GhostFile(4);
		GhostData.ghostDatas = new List<GhostData>();
		for (int i = 1; i <= 60; i++)
		{
			GhostData.ghostDatas.Add(new GhostData { randomSeed = 4, finishTime = i, bps = new List<BikePosition> { new BikePosition(new Vector2(0, i), Vector3.zero) } });
			// Up to 50 ghosts are all kept, and nothing is written.
			if (i == 50)
			{
				GhostData.CheckForMaxGhostDatas();
				Assert.Equal(50, GhostData.ghostDatas.Count);
				Assert.False(File.Exists(file));
			}
		}
		PlayerPrefs.SetFloat("MULTIPLAYER_AVERAGE_4", 30.5f);
		GhostData.CheckForMaxGhostDatas();

		// Slowest first, 30 s is the first faster than the average, at index 30: 5 to 54 stay.
		Assert.Equal(Enumerable.Range(6, 50).Reverse().Select(t => (float)t), GhostData.ghostDatas.Select(g => g.finishTime));
		string[] lines = File.ReadAllLines(file);
		// Fifty ghosts at two lines each: a header of underscore-separated fields ending in the
		// seed and the finish time, then the positions.
		Assert.Equal(100, lines.Length);
		Assert.Equal("0_0_0_0_0_4_55", lines[0]);
		// Positions are written with one decimal, and a zero comes out as ".0".
		Assert.Equal(".0#55.0#.0#.0#.0", lines[1]);
		// The last header is the fastest ghost kept, at 6 s.
		Assert.Equal("0_0_0_0_0_4_6", lines[98]);
	}

	[Fact]
	public void TheFirstGhostLoadCopiesTheBundledSeedsUpToOneAlreadyStored()
	{
		Launch();
		File.WriteAllText(PublicCallsTests.GhostFile(97), "1_0_0_0_70_97_90.5\n0#0\n");
		GhostData.Load(97);
		// The stored file for 97 is kept in place of the bundled one and loads as the only ghost.
		Assert.Equal(90.5f, GhostData.ghostDatas.Single().finishTime);
		Assert.True(File.Exists(PublicCallsTests.GhostFile(69696)));

		// The seeds after 97 are not copied, then or on a later load.
		List<string> log = PublicCallsTests.Logged(() => GhostData.Load(4));
		Assert.False(File.Exists(PublicCallsTests.GhostFile(4)));
		Assert.Contains(log, l => l.StartsWith("ERROR: Could not Open the file"));
		// The failed load of seed 4 logs an error and leaves seed 97's list as it was.
		Assert.Equal(90.5f, GhostData.ghostDatas.Single().finishTime);
	}

	[Fact]
	public void AskForReviewReadsLastRateAsADateUnlessRateNeverIsSet()
	{
		Launch();
		CoreManager core = new CoreManager(new CoreAdapterEditor());
		PlayerPrefs.SetString("LastRate", "not a date");
		// LastRate is parsed as a date, so a value that is not one throws FormatException.
		Assert.Throws<FormatException>(() => core.AskForReview(3, 24, 48, "Rate", "Rate us"));
		PlayerPrefs.SetInt("RateNever", 1);
		// With RateNever at 1 the same call no longer throws.
		Assert.Null(Record.Exception(() => core.AskForReview(3, 24, 48, "Rate", "Rate us")));
	}

	[Fact]
	public void WithoutAnAdapterCoreManagerLogsAndFallsBack()
	{
		Launch();
		CoreManager core = new CoreManager(null);
		string cloud = "unset", link = null;
		bool cracked = true;
		List<string> log = PublicCallsTests.Logged(() =>
		{
			cloud = core.GetCloudData();
			link = core.GetStoreLink();
			cracked = core.IsCracked();
			core.ReviewNow();
			core.AskForReview(3, 24, 48, "Rate", "Rate us");
			core.LoadCloudData();
			core.ClearLocalNotifications();
			core.SendLocalNotification(60, "Lives are full", CoreManager.eNotificationRepeatInterval.None);
			core.RegisterPushnotification();
			core.SaveCloudData("progress");
		});
		Assert.Null(cloud);
		Assert.Equal(string.Empty, link);
		Assert.False(cracked);
		// Ten calls give ten log lines, one no-adapter line each, and the getters fall back to
		// null, an empty link and false.
		Assert.Equal(Enumerable.Repeat(NoAdapter, 10), log);

		// Saving is skipped only for an explicit CloudEnabled 0.
		PlayerPrefs.SetInt("CloudEnabled", 0);
		Assert.Empty(PublicCallsTests.Logged(() => core.SaveCloudData("progress")));
	}

	[Fact]
	public void ASavedDisabledLanguageGivesWayToTheFirstEnabledOne()
	{
		LaunchToGarage();
		PlayerPrefs.SetInt("Lang", (int)Language.eLanguage.Korean);
		Application.LoadLevel(1);
		// Korean is saved but disabled: reloading the menu logs the saved choice, then switches to
		// English and saves 0.
		Assert.Contains("Lang = Korean", PublicCallsTests.Logged(() => Run("frames 2")));
		Assert.Equal(Language.eLanguage.English, Localization.Instance.CurrentLanguageId);
		Assert.Equal(0, PlayerPrefs.GetInt("Lang", -1));
	}
}
