// The host's part: BepInEx loads the plugin, then the game runs a new game to victory.
using System;
using Atomicrops.Core.Upgrades;
using Atomicrops.Game.Data;
using Atomicrops.Game.GameState;
using SharedLib;
using SpeedrunTimer;
using UnityEngine;
using UnityEngine.UI;

// Plays one game in the console: loads the plugin, starts a new game as Robusta or, for any other
// args[0], the Farmer, adds a cat bonus, runs the HUD timer for args[1] seconds, then triggers
// victory and prints each result.
new GameObject("BepInEx_Manager").AddComponent<Plugin>();
var player = SingletonScriptableObject<ConfigGame>.I.Player;
GameDataPresets.NewGameData(new ProfileModel { SelectedCharacter = args[0] == "Robusta" ? player.Robusta : player.Farmer });
CatBonusUtils.Unlocked.Add(new(new UpgradeDef(), 1));
Console.WriteLine($"Cat bonus upgrades: {CatBonusUtils.GetUnlockedUpgradesAndStacks().Count}");
var hud = new GameObject("UiHudTime");
hud.AddComponent<UiHudTime>();
var timer = hud.GetComponent<CustomTimerComponent>();
Time.deltaTime = 0.25f;
// Four updates of 0.25 s make one second, so an argument of 95 gives 380 updates.
for (var frame = 0; frame < int.Parse(args[1]) * 4; frame++) timer.Update();
Console.WriteLine($"HUD: {timer.timerText.text}");
VictoryHandler.OnVictory();
Console.WriteLine(GameObject.Find("UiScreenGameOver(Clone)/UiScreenGameOver/Grp/RightPanel/FinalScore (1)").GetComponent<Text>().text);
