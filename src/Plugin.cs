/*
 * Adds an on-screen run timer and shows the finished time on the victory screen, using Harmony
 * patches that BepInEx applies at load. When the HUD clock widget is enabled, a patch attaches a
 * timer component and a top-right text label to it. The component adds frame time to a shared
 * static total each frame and redraws it as mm:ss. Creating new game data resets that total and
 * records whether the Robusta character was picked. At victory, the shown text is captured and
 * written into a game-over label. Another patch makes the unlocked cat-bonus upgrade list always
 * empty.
 */
using BepInEx;
using BepInEx.Logging;
using HarmonyLib;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Atomicrops.Core.Upgrades;
using Atomicrops.Game.Data;
using Atomicrops.Game.GameState;
using SharedLib;

namespace SpeedrunTimer
{
    [BepInPlugin(MyPluginInfo.PLUGIN_GUID, MyPluginInfo.PLUGIN_NAME, MyPluginInfo.PLUGIN_VERSION)]
    public class Plugin : BaseUnityPlugin

    {
        /// <summary>
        /// Assigned in Awake, so the patches below can only log after the plugin has loaded.
        /// </summary>
        public static ManualLogSource Log;
        /// <summary>
        /// Written by the NewGameData patch and read by every timer Update.
        /// </summary>
        public static bool IsRobustaCharacter;

        private void Awake()
        {
            Log = Logger;
            Logger.LogInfo($"{MyPluginInfo.PLUGIN_NAME} {MyPluginInfo.PLUGIN_VERSION} is loaded!");

            var harmony = new Harmony(MyPluginInfo.PLUGIN_GUID);
            // Patches every HarmonyPatch-attributed class in this assembly.
            harmony.PatchAll();
        }
    }

    public class CustomTimerComponent : MonoBehaviour
    {
        /// <summary>
        /// Static, so the total survives the HUD object being destroyed and rebuilt.
        /// </summary>
        private static float elapsedTime = 0f; // Static variable to hold the accumulated time
        /// <summary>
        /// About 0.752, so 1.33 real seconds count as one timer second.
        /// </summary>
        private static readonly float robustaTimeScale = 1f / 1.33f; // Time scale adjustment for robusta characters

        public Text timerText;
        public void Update()
        {
            // Time.deltaTime follows Time.timeScale, so the timer stops whenever the game's time
            // scale is zero.
            elapsedTime += Time.deltaTime * (Plugin.IsRobustaCharacter ? robustaTimeScale : 1f);
            UpdateTimerDisplay();
        }

        private void UpdateTimerDisplay()
        {
            // For example, 125.7 seconds gives 2 minutes and 5 seconds, which displays as "02:05".
            int minutes = Mathf.FloorToInt(elapsedTime / 60);
            int seconds = Mathf.FloorToInt(elapsedTime % 60);
            timerText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
        }

        public static void ResetTimerStatic()
        {
            elapsedTime = 0f;
        }
    }

    [HarmonyPatch(typeof(UiHudTime), "OnEnable")]
    public static class UiHudTime_OnEnable_Patch
    {
        static void Postfix(UiHudTime __instance)
        {
            CustomTimerComponent timerComponent = __instance.gameObject.GetComponent<CustomTimerComponent>();
            // Re-enabling the HUD finds the existing component, so no second timer or label is
            // created.
            if (timerComponent == null)
            {
                timerComponent = __instance.gameObject.AddComponent<CustomTimerComponent>();

                GameObject customTextObj = new GameObject("CustomTimerText");
                Text customText = customTextObj.AddComponent<Text>();
                customText.font = __instance.Clock.font;
                customText.fontSize = __instance.Clock.fontSize;
                customText.alignment = TextAnchor.UpperRight;
                customText.color = Color.white;
                // Passing false keeps local values, so the label's anchors are measured against
                // the HUD.
                customTextObj.transform.SetParent(__instance.transform, false);

                RectTransform rt = customTextObj.GetComponent<RectTransform>();
                rt.anchorMin = new Vector2(1, 1);
                rt.anchorMax = new Vector2(1, 1);
                rt.pivot = new Vector2(1, 1);
                // Pins the label's top-right corner 6 units left and 7 units down from the HUD's
                // top-right corner.
                rt.anchoredPosition = new Vector2(-6f, -7f);

                timerComponent.timerText = customText;
            }
        }
    }

    [HarmonyPatch(typeof(GameDataPresets), "NewGameData")]
    public static class GameDataPresets_NewGameData_Patch
    {
        static void Postfix(ProfileModel profile)
        {
            Plugin.IsRobustaCharacter = profile.GetSelectedCharacter() == SingletonScriptableObject<ConfigGame>.I.Player.Robusta;
            // Each new game starts counting from zero.
            CustomTimerComponent.ResetTimerStatic();
        }
    }

    [HarmonyPatch(typeof(VictoryHandler), "OnVictory")]
    public static class VictoryHandler_OnVictory_Patch
    {
        /// <summary>
        /// Kept as the shown time if no timer component is found.
        /// </summary>
        private static string finalTime = "99:99";

        /// <summary>
        /// Runs before OnVictory, capturing the last mm:ss string the timer drew.
        /// </summary>
        static void Prefix()
        {
            var timerComponent = GameObject.FindObjectOfType<CustomTimerComponent>();
            if (timerComponent != null)
            {
                finalTime = timerComponent.timerText.text;
            }
        }

        static void Postfix()
        {
            // Looks up a label by its scene path inside the game-over screen clone; if anything is
            // missing, it only logs.
            GameObject finalScoreObj = GameObject.Find("UiScreenGameOver(Clone)/UiScreenGameOver/Grp/RightPanel/FinalScore (1)");
            if (finalScoreObj != null)
            {
                Text finalScoreText = finalScoreObj.GetComponent<Text>();
                if (finalScoreText != null)
                {
                    finalScoreText.text = "Time: " + finalTime + "\n";
                    Plugin.Log.LogInfo("Final score text updated with time.");
                }
                else
                {
                    Plugin.Log.LogInfo("No text component found on FinalScore (1) GameObject.");
                }
            }
            else
            {
                Plugin.Log.LogInfo("FinalScore (1) GameObject not found.");
            }
        }
    }

    [HarmonyPatch(typeof(CatBonusUtils), "GetUnlockedUpgradesAndStacks")]
    public static class CatBonusUtils_GetUnlockedUpgradesAndStacks_Patch
    {
        public static bool Prefix(ref List<KeyValuePair<UpgradeDef, int>> __result)
        {
            __result = new List<KeyValuePair<UpgradeDef, int>>();
            // Returning false skips the game's method, so no unlocked upgrades or stacks are
            // granted.
            return false; // Skip the original method and return an empty list
        }
    }

    public static class MyPluginInfo
    {
        /// <summary>
        /// Plugin resolves this class rather than the Template one, because both share the
        /// SpeedrunTimer namespace.
        /// </summary>
        public const string PLUGIN_GUID = "dorvarix.plugin.SpeedrunTimer";
        public const string PLUGIN_NAME = "SpeedrunTimer";
        public const string PLUGIN_VERSION = "1.0.0";
    }
}
