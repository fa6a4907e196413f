/*
 * Each match is a new GameObject carrying a Game or TutorialGame component, stored in
 * runTimeData.CurrentGame and then started with the config. Finish tears that game down, destroys
 * its object and clears CurrentGame. Restart and Finish both read CurrentGame, so they need a
 * running game. Practice first builds its config from the asset collection: the level, both skins
 * and the AI difficulty.
 */
using UnityEngine;

namespace GarbeRix
{
    /// <summary>
    /// Starts, restarts and finishes the current game.
    /// </summary>
    public static class GameStarter
    {
        /// <summary>
        /// The caller builds the whole config, and TutorialShown is not checked here, so this path
        /// never starts the tutorial.
        /// </summary>
        public static void StartGame(GameConfig config, AssetCollection assetCollection, RunTimeData runTimeData)
        {
            Start<Game>(config, assetCollection, runTimeData);
        }

        /// <summary>
        /// The newest unlocked level against the AI frog; the tutorial comes first until it is shown.
        /// </summary>
        public static void StartPractice(RunTimeData runTimeData, AssetCollection assetCollection)
        {
            var levels = assetCollection.LevelManager.Levels;
            // Clamps to the last level, so finishing every level replays the last one: with 5
            // levels and CompletedLevels 7 the index is 4. Levels must not be empty, because Count
            // - 1 would then be -1.
            var levelIndex = Mathf.Min(runTimeData.Options.CompletedLevels, levels.Count - 1);
            var level = levels[levelIndex];
            var skins = assetCollection.FrogSkinCollection;
            // The player always takes the first skin in the collection, and the AI's skin is
            // looked up by the level's id.
            var playerSkin = skins.Skins[0];
            var aiSkin = skins.GetFor(level.Frog2Skin);

            var config = new GameConfig
            {
                Mode = GameMode.Solo,
                Frogs = new[]
                {
                    new FrogConfig {Owner = Owner.Player, SkinColorData = playerSkin.SkinColorData, Prefab = playerSkin.Prefab},
                    new FrogConfig
                    {
                        Owner = Owner.AI, SkinColorData = aiSkin.SkinColorData, Prefab = aiSkin.Prefab,
                        Difficulty = assetCollection.DifficultyConfig.GetDifficulty(level.AIDifficulty)
                    }
                },
                ArenaId = level.ArenaId,
                Goal = level.Goal,
                CurrentLevel = levelIndex
            };

            if (runTimeData.Options.TutorialShown)
            {
                Start<Game>(config, assetCollection, runTimeData);
            }
            else
            {
                Start<TutorialGame>(config, assetCollection, runTimeData);
            }
        }

        public static void Restart(RunTimeData runTimeData, AssetCollection assetCollection)
        {
            var game = runTimeData.CurrentGame;
            var config = game.GameConfig;
            // The kind of game and its config are read before Finish, which destroys the game
            // object and clears CurrentGame.
            var isTutorial = game is TutorialGame;
            Finish(runTimeData);

            if (isTutorial)
            {
                Start<TutorialGame>(config, assetCollection, runTimeData);
            }
            else
            {
                Start<Game>(config, assetCollection, runTimeData);
            }
        }

        public static void Finish(RunTimeData runTimeData)
        {
            var game = runTimeData.CurrentGame;
            game.TearDown();
            Object.Destroy(game.gameObject);
            // Clearing CurrentGame makes checks such as GameUI's pause guard see that no game is
            // running.
            runTimeData.CurrentGame = null;
        }

        private static void Start<T>(GameConfig config, AssetCollection assetCollection, RunTimeData runTimeData) where T : Game
        {
            // The object is named after the component type, for example "TutorialGame".
            // CurrentGame is set before StartGame, so code that runs during start-up can already
            // reach the game.
            var game = new GameObject(typeof(T).Name).AddComponent<T>();
            runTimeData.CurrentGame = game;
            game.StartGame(assetCollection, runTimeData, config);
        }
    }
}
