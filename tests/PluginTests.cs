/*
 * Tests the plugin in the stubbed game with xUnit; the tests share one plugin, HUD object and
 * captured console set up by the static constructor, and Run starts a new game, feeds the timer
 * whole seconds of frames and returns its text.
 */
using System;
using System.IO;
using Atomicrops.Core.Upgrades;
using Atomicrops.Game.Data;
using Atomicrops.Game.GameState;
using SharedLib;
using SpeedrunTimer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PluginTests
{
    private static readonly StringWriter Log = new();
    private static readonly GameObject Hud = new("UiHudTime");
    private static readonly PlayerConfig Player = SingletonScriptableObject<ConfigGame>.I.Player;

    static PluginTests()
    {
        // Set before the plugin is created so its load message lands in Log, which
        // LoadsAndPutsTimerOnHud checks.
        Console.SetOut(Log);
        new GameObject("BepInEx_Manager").AddComponent<Plugin>();
        Hud.AddComponent<UiHudTime>();
    }

    private static string Run(CharacterDef character, int seconds)
    {
        GameDataPresets.NewGameData(new ProfileModel { SelectedCharacter = character });
        var timer = Hud.GetComponent<CustomTimerComponent>();
        Time.deltaTime = 0.25f;
        for (var frame = 0; frame < seconds * 4; frame++) timer.Update();
        return timer.timerText.text;
    }

    [Fact]
    public void LoadsAndPutsTimerOnHud()
    {
        Assert.Contains("SpeedrunTimer 1.0.0 is loaded!", Log.ToString());
        var text = GameObject.Find("UiHudTime/CustomTimerText").GetComponent<Text>();
        Assert.Equal(Hud.GetComponent<UiHudTime>().Clock.fontSize, text.fontSize);
        Assert.Equal(TextAnchor.UpperRight, text.alignment);
    }

    [Fact]
    public void NewGameResetsTimerAndScalesRobusta()
    {
        Assert.Equal("01:35", Run(Player.Farmer, 95));
        // Robusta's 134 s should show as 100 s; without the new-game reset this run would also
        // carry Farmer's 95 s.
        Assert.Equal("01:40", Run(Player.Robusta, 134));
    }

    [Fact]
    public void VictoryScreenShowsFinalTime()
    {
        Run(Player.Farmer, 3725);
        VictoryHandler.OnVictory();
        var finalScore = GameObject.Find("UiScreenGameOver(Clone)/UiScreenGameOver/Grp/RightPanel/FinalScore (1)");
        // 3725 s is 62 min 5 s, and minutes past 59 stay in the minutes field.
        Assert.Equal("Time: 62:05\n", finalScore.GetComponent<Text>().text);
    }

    [Fact]
    public void CatBonusGivesNoUpgrades()
    {
        CatBonusUtils.Unlocked.Add(new(new UpgradeDef(), 1));
        // The stub returns a copy holding the added entry, so the test expects the plugin to make
        // the result empty.
        Assert.Empty(CatBonusUtils.GetUnlockedUpgradesAndStacks());
    }
}
