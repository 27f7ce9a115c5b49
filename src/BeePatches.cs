/*
 * Leashes bees to the spot where they spawn. Apply hooks StartPost after their Start and AIPost
 * after each DoAIInterval. StartPost stores the spawn position in the shared States map. AIPost
 * reads it each tick, drops a target beyond the leash radius and stops any player search. It then
 * sends the bee to a random nav-mesh point near that position every 2–5 seconds, or at once when
 * the bee strays.
 */
using System.Collections.Generic;
using System.Reflection;
using HarmonyLib;
using UnityEngine;

namespace FairButler
{
    public class BeeState
    {
        public Vector3 Anchor;       // where the body is
        /// <summary>
        /// Time.time at or after which AIPost picks a new wander point; it starts at zero, so the
        /// first untargeted tick picks one at once.
        /// </summary>
        public float NextWander;
    }

    public static class BeePatches
    {
        /// <summary>
        /// Filled only by StartPost; bees with no entry keep the game's own behavior.
        /// </summary>
        private static readonly Dictionary<ButlerBeesEnemyAI, BeeState> States =
            new Dictionary<ButlerBeesEnemyAI, BeeState>();

        public static void Apply(string guid)
        {
            var harmony = new Harmony(guid);
            // DeclaredOnly finds methods only when ButlerBeesEnemyAI itself declares them, so an
            // inherited Start or DoAIInterval yields null and nothing is patched.
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

            var start = typeof(ButlerBeesEnemyAI).GetMethod("Start", flags);
            var doAi = typeof(ButlerBeesEnemyAI).GetMethod("DoAIInterval", flags);
            if (start == null || doAi == null)
            {
                Plugin.Log.LogError("ButlerBeesEnemyAI.Start / DoAIInterval not found; the mod will do nothing.");
                return;
            }

            harmony.Patch(start, postfix: new HarmonyMethod(typeof(BeePatches).GetMethod(nameof(StartPost),
                BindingFlags.Static | BindingFlags.Public)));
            harmony.Patch(doAi, postfix: new HarmonyMethod(typeof(BeePatches).GetMethod(nameof(AIPost),
                BindingFlags.Static | BindingFlags.Public)));
        }

        // Record the anchor: where the bees were when they were summoned.
        public static void StartPost(ButlerBeesEnemyAI __instance)
        {
            try
            {
                // Clean up dead bees
                var dead = new List<ButlerBeesEnemyAI>();
                foreach (var kv in States)
                    if (kv.Key == null) dead.Add(kv.Key);
                for (int i = 0; i < dead.Count; i++) States.Remove(dead[i]);

                States[__instance] = new BeeState
                {
                    Anchor = __instance.transform.position,
                };
            }
            catch (System.Exception e) { Plugin.Log.LogWarning("StartPost: " + e.Message); }
        }

        public static void AIPost(ButlerBeesEnemyAI __instance)
        {
            try
            {
                if (__instance.isEnemyDead) return;
                if (StartOfRound.Instance != null && StartOfRound.Instance.allPlayersDead) return;
                if (!States.TryGetValue(__instance, out var state)) return;

                // Leash: if its target wandered off, drop it and go hover back
                if (__instance.targetPlayer != null &&
                    Vector3.Distance(__instance.targetPlayer.transform.position, state.Anchor) > Plugin.LeashRadius.Value)
                {
                    __instance.targetPlayer = null;
                    __instance.movingTowardsTargetPlayer = false;
                }

                // Still chasing someone: let vanilla do its job.
                if (__instance.targetPlayer != null) return;

                // Nobody's there: stop the hunt and hover near its body.
                if (__instance.searchForPlayers != null && __instance.searchForPlayers.inProgress)
                    __instance.StopSearch(__instance.searchForPlayers, true);

                float radius = Plugin.WanderRadius.Value;
                // Example: with WanderRadius 6, a bee 13 units from its anchor exceeds 12 and is
                // re-routed now instead of waiting for its timer.
                bool homeless = Vector3.Distance(__instance.transform.position, state.Anchor) > radius * 2f;
                if (homeless || Time.time >= state.NextWander)
                {
                    state.NextWander = Time.time + Random.Range(2f, 5f);
                    Vector3 to = RoundManager.Instance.GetRandomNavMeshPositionInRadius(
                        state.Anchor, radius, RoundManager.Instance.navHit);
                    __instance.SetDestinationToPosition(to, false);
                }
            }
            catch (System.Exception e) { Plugin.Log.LogWarning("AIPost: " + e.Message); }
        }
    }
}
