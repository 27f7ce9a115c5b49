/*
 * BepInEx entry point: Awake binds the two radius settings under General, then applies the bee
 * patches with the plugin GUID as the Harmony id, logging a failure instead of letting it escape.
 */
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;

namespace FairButler
{
    [BepInPlugin(PluginGuid, PluginName, PluginVersion)]
    public class Plugin : BaseUnityPlugin
    {
        public const string PluginGuid = "fairbutler.butlerbees";
        public const string PluginName = "FairButler";
        public const string PluginVersion = "1.0.0";

        internal static ManualLogSource Log;
        internal static ConfigEntry<float> LeashRadius;
        /// <summary>
        /// AIPost reads Value on every tick, so a changed setting applies from the next AI
        /// interval.
        /// </summary>
        internal static ConfigEntry<float> WanderRadius;

        private void Awake()
        {
            // Assigned first because BeePatches.Apply reports a missing method through this
            // logger.
            Log = Logger;
            LeashRadius = Config.Bind("General", "LeashRadius", 20f,
                "Bees stop chasing a player who is farther than this from the dead butler's body.");
            WanderRadius = Config.Bind("General", "WanderRadius", 6f,
                "While not chasing, the bees hover randomly within this distance of the body.");

            try
            {
                BeePatches.Apply(PluginGuid);
                Log.LogInfo($"{PluginName} {PluginVersion} loaded.");
            }
            catch (System.Exception e)
            {
                Log.LogError($"{PluginName} failed to patch: {e.Message}");
            }
        }
    }
}
