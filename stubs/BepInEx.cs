// Stand-in for BepInEx 5: the plugin attribute, the plugin base class and its console logger.
using System;
using System.Reflection;
using UnityEngine;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public readonly string Name;
        /// <summary>
        /// Drops guid and version; BepInEx's attribute keeps both as GUID and Version.
        /// </summary>
        public BepInPlugin(string guid, string name, string version) => Name = name;
    }

    public class BaseUnityPlugin : MonoBehaviour
    {
        protected BepInEx.Logging.ManualLogSource Logger { get; }
        protected BaseUnityPlugin() => Logger = new(GetType().GetCustomAttribute<BepInPlugin>().Name);
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        private readonly string sourceName;
        public ManualLogSource(string sourceName) => this.sourceName = sourceName;
        public void LogInfo(object data) => Console.WriteLine($"[Info   :{sourceName}] {data}");
    }
}
