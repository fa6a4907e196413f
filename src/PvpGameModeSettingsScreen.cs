/*
 * Setup screen for a two-player match: each frog chooser picks a skin from the frog skin
 * collection, and the arena and goal come from their own selectors. Start hands the asset
 * collections to the views and subscribes to index changes, and OnDestroy unsubscribes. With skin
 * set 0 selected in the options, a frog skin is locked until enough levels are completed; the lock
 * marker is refreshed on show and on each change, and the start button refuses a locked choice by
 * showing a popup with that skin's icon.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GarbeRix
{
    public class PvpGameModeSettingsScreen : Screen
    {
        public ArenaSelectView ArenaSelectView;
        public Image BlockedIcon;
        public Popup BlockedSkinInfoPopup;

        private ArenaCollection _arenaCollection;
        public FrogChoserView Frog1;
        public FrogChoserView Frog2;
        public GameModeSelectView GameModeSelectView;
        private GoalCollection _goalCollection;

        public void Start()
        {
            ArenaSelectView.ArenaCollection = UI.AssetCollection.ArenaCollection;
            GameModeSelectView.GoalCollection = UI.AssetCollection.GoalCollection;

            Frog1.FrogSkinCollection = UI.AssetCollection.FrogSkinCollection;
            Frog2.FrogSkinCollection = UI.AssetCollection.FrogSkinCollection;

            BlockedSkinInfoPopup.UI = UI;
            BlockedSkinInfoPopup.RunTimeData = RunTimeData;

            Frog1.IndexChanged += OnIndexChanged;
            Frog2.IndexChanged += OnIndexChanged;
        }

        private void OnDestroy()
        {
            Frog1.IndexChanged -= OnIndexChanged;
            Frog2.IndexChanged -= OnIndexChanged;
        }

        private void OnIndexChanged(FrogChoserView frogChoserView)
        {
            // Example: with 2 completed levels, indices 0 to 2 are open and index 3 shows the
            // lock; with any other skin set selected nothing is locked.
            frogChoserView.Lock.SetActive(RunTimeData.Options.Skin == 0 &&
                                          frogChoserView.CurrentIndex > RunTimeData.Options.CompletedLevels);
        }

        public override void OnShow()
        {
            OnIndexChanged(Frog1);
            OnIndexChanged(Frog2);
        }

        public void OnStartButtonClick()
        {
            var skin1 = GetSkin(Frog1.CurrentIndex);
            var skin2 = GetSkin(Frog2.CurrentIndex);

            if (RunTimeData.Options.Skin == 0)
            {
                if (Frog1.CurrentIndex > RunTimeData.Options.CompletedLevels ||
                    Frog2.CurrentIndex > RunTimeData.Options.CompletedLevels)
                {
                    // When both frogs are locked, the first frog's icon is shown.
                    BlockedIcon.sprite = Frog1.CurrentIndex > RunTimeData.Options.CompletedLevels
                        ? skin1.Icon
                        : skin2.Icon;
                    BlockedSkinInfoPopup.ShowAnimation();
                    return;
                }
            }

            // Both frogs get Owner.Player; the array order follows Frog1 then Frog2.
            var gameConfig = new GameConfig
            {
                Mode = GameMode.Pvp,
                Frogs = new[]
                {
                    new FrogConfig {Owner = Owner.Player, SkinColorData = skin1.SkinColorData, Prefab = skin1.Prefab},
                    new FrogConfig {Owner = Owner.Player, SkinColorData = skin2.SkinColorData, Prefab = skin2.Prefab}
                },
                ArenaId = ArenaSelectView.CurrentIndex,
                Goal = GameModeSelectView.CurrentGoal
            };

            GameStarter.StartGame(gameConfig, UI.AssetCollection, RunTimeData);

            GoTo(UI.GameUI);
        }

        private FrogSkinCollection.FrogSkin GetSkin(int index)
        {
            return UI.AssetCollection.FrogSkinCollection.Skins[index];
        }

        public void OnBackButton()
        {
            GoTo(UI.MainMenuScreen);
        }
    }
}
