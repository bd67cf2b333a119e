// Stand-in for the game Atomicrops: the HUD clock, the new game, the victory screen and the cat bonus.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SharedLib
{
    public class SingletonScriptableObject<T> where T : new()
    {
        public static T I { get; } = new();
    }
}

namespace Atomicrops.Core.Upgrades
{
    public class UpgradeDef { }

    public static class CatBonusUtils
    {
        public static readonly List<KeyValuePair<UpgradeDef, int>> Unlocked = new();
        public static List<KeyValuePair<UpgradeDef, int>> GetUnlockedUpgradesAndStacks() => new(Unlocked);
    }
}

namespace Atomicrops.Game.Data
{
    public class CharacterDef { }

    public class PlayerConfig
    {
        public readonly CharacterDef Farmer = new(), Robusta = new();
    }

    public class ConfigGame
    {
        public readonly PlayerConfig Player = new();
    }

    public class ProfileModel
    {
        public CharacterDef SelectedCharacter;
        public CharacterDef GetSelectedCharacter() => SelectedCharacter;
    }

    public static class GameDataPresets
    {
        public static void NewGameData(ProfileModel profile) { }
    }
}

namespace Atomicrops.Game.GameState
{
    public class UiHudTime : MonoBehaviour
    {
        public Text Clock;

        private void Awake()
        {
            Clock = gameObject.AddComponent<Text>();
            Clock.fontSize = 20;
        }

        private void OnEnable() { }
    }

    public static class VictoryHandler
    {
        public static void OnVictory()
        {
            Transform parent = null;
            foreach (var name in "UiScreenGameOver(Clone)/UiScreenGameOver/Grp/RightPanel/FinalScore (1)".Split('/'))
            {
                var child = new GameObject(name).transform;
                child.SetParent(parent, false);
                parent = child;
            }
            parent.gameObject.AddComponent<Text>().text = "Score: 0";
        }
    }
}
