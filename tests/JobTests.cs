/*
 * Checks the plug-in's patches on the butler bees against the stub game: the static constructor
 * writes a config and loads the plug-in once, then each test builds bees with Bees, sets a chased
 * player's position through Tick and reads the target, search and destination that the patched AI
 * tick leaves. The tests share the patches, the config values, the round singletons and Time.time,
 * which Hover moves forward and never resets.
 */
using System;
using System.IO;
using FairButler;
using HarmonyLib;
using UnityEngine;
using Xunit;

// One class, so the tests that share static state run one at a time.
public class JobTests
{
    private static readonly StringWriter LoadLog = new StringWriter();

    // Loaded once, as the mod loader does: the patches are process-wide.
    static JobTests()
    {
        Directory.CreateDirectory("BepInEx/config");
        // The tests below assume these values: 10 lies inside the leash of 15, while 17 and 25 lie
        // outside it, and 3 bounds the hover point.
        File.WriteAllText("BepInEx/config/fairbutler.butlerbees.cfg", "LeashRadius = 15\nWanderRadius = 3\n");
        var console = Console.Out;
        // The load message goes to LoadLog so that Load can find it, and the console is put back
        // right after.
        Console.SetOut(LoadLog);
        new GameObject().AddComponent<Plugin>();
        Console.SetOut(console);
        StartOfRound.Instance = new StartOfRound();
        RoundManager.Instance = new RoundManager();
    }

    private static ButlerBeesEnemyAI Bees()
    {
        var bees = new ButlerBeesEnemyAI();
        bees.Start();
        return bees;
    }

    // One AI tick with a chased player x from the body; true when the bees still chase them.
    private static bool Tick(ButlerBeesEnemyAI bees, float x)
    {
        bees.targetPlayer = new PlayerControllerB();
        bees.targetPlayer.transform.position = new Vector3(x, 0f, 0f);
        bees.DoAIInterval();
        return bees.targetPlayer != null;
    }

    [Fact]
    public void Load()
    {
        Assert.Contains("FairButler 1.0.0 loaded.", LoadLog.ToString());
        foreach (var name in new[] { "Start", "DoAIInterval" })
            Assert.Contains(Plugin.PluginGuid, Harmony.GetPatchInfo(typeof(ButlerBeesEnemyAI).GetMethod(name)).Owners);
    }

    [Fact]
    public void Leash()
    {
        var bees = Bees();
        bees.movingTowardsTargetPlayer = true;
        // At 10 the chase goes on; at 25 the target is cleared and movingTowardsTargetPlayer is
        // turned off.
        Assert.True(Tick(bees, 10f) && bees.movingTowardsTargetPlayer);
        Assert.False(Tick(bees, 25f) || bees.movingTowardsTargetPlayer);
    }

    [Fact]
    public void Hover()
    {
        var bees = Bees();
        bees.searchForPlayers = new AISearchRoutine { inProgress = true };
        bees.DoAIInterval();
        Assert.False(bees.searchForPlayers.inProgress);
        var point = bees.destination;
        Assert.InRange(Vector3.Distance(point, bees.transform.position), 0f, 3f);
        // One second later the point is kept, because the timer has not run out.
        Time.time += 1f;
        bees.DoAIInterval();
        Assert.Equal(point, bees.destination);
        // Farther than twice the radius: a new point before the timer.
        bees.transform.position = new Vector3(7f, 0f, 0f);
        bees.DoAIInterval();
        Assert.NotEqual(point, bees.destination);
        point = bees.destination;
        // After five more seconds, back at the body, the timer alone picks a new point.
        Time.time += 5f;
        bees.transform.position = default;
        bees.DoAIInterval();
        Assert.NotEqual(point, bees.destination);
    }

    [Fact]
    public void Settings()
    {
        var bees = Bees();
        Assert.False(Tick(bees, 17f));
        Plugin.LeashRadius.Value = 30f;
        bool kept = Tick(bees, 17f);
        // The leash is set back before the assert, so a failure leaves the shared value at 15.
        Plugin.LeashRadius.Value = 15f;
        Assert.True(kept);
    }

    [Fact]
    public void DeadBeesRoundsAndDestroyedBeesAreLeftAlone()
    {
        var bees = Bees();
        bees.isEnemyDead = true;
        // Dead bees keep their target even at 50, well past the leash.
        Assert.True(Tick(bees, 50f));
        bees.isEnemyDead = false;
        StartOfRound.Instance.allPlayersDead = true;
        bool kept = Tick(bees, 50f);
        StartOfRound.Instance.allPlayersDead = false;
        Assert.True(kept);
        // A new bee's start drops the destroyed bee's record.
        UnityEngine.Object.Destroy(bees);
        // The new bees are made only so that their patched Start runs, after which the old,
        // destroyed bees still keep their target.
        Bees();
        Assert.True(Tick(bees, 50f));
    }
}
