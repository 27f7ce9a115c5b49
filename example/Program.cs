// Plays the host's part: loads the plug-in as the mod loader does, then runs one AI tick of the
// bees per argument, the player's distance from the butler's body on that tick.
using System;
using System.Globalization;
using UnityEngine;

new GameObject().AddComponent<FairButler.Plugin>();
StartOfRound.Instance = new StartOfRound();
RoundManager.Instance = new RoundManager();
var bees = new ButlerBeesEnemyAI();
var body = bees.transform.position;
bees.Start();
foreach (var arg in args)
{
    // The bees have spotted the player, as the game's bees would.
    bees.targetPlayer = new PlayerControllerB();
    bees.targetPlayer.transform.position = new Vector3(float.Parse(arg, CultureInfo.InvariantCulture), 0f, 0f);
    bees.searchForPlayers = new AISearchRoutine { inProgress = true };
    bees.DoAIInterval();
    Console.WriteLine(bees.targetPlayer != null ? "chased"
        : $"dropped, destination {Vector3.Distance(body, bees.destination):0.00} from the body");
    Time.time += 1f;
}
