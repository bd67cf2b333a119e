/*
 * Holds the plugin's identifying GUID, display name and version as compile-time string constants.
 */
using BepInEx;
using HarmonyLib;
using SpeedrunTimer;

namespace Template
{
    public static class MyPluginInfo
    {
        public const string PLUGIN_GUID = "SpeedrunTimer";
        public const string PLUGIN_NAME = "SpeedrunTimer";
        public const string PLUGIN_VERSION = "1.0.0";
    }
}
