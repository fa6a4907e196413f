/*
 * Builds the tutorial level: a spawn point manager from the tutorial arena, a single frog, and the
 * enemy, tongue, input, animation and tutorial systems, then hands them to the base Game through
 * its initializable, updatable and tear-down lists. Input comes from touches on devices that
 * support them and from the mouse otherwise. When the tutorial finishes, the solo win screen is
 * shown.
 */
using UnityEngine;

namespace GarbeRix
{
    public class TutorialGame: Game
    {
        protected override void CreateSystems(AssetCollection assetCollection, RunTimeData runTimeData, GameConfig gameConfig)
        {
            var arenaDescription = assetCollection.ArenaCollection.TutorialArena;
            SpawnPointManager spawnPointManager =
                Instantiate(arenaDescription.SpawnPointManager, transform);

            // Only the first configured frog is passed to InitFrogs.
            var firstFrog = gameConfig.Frogs[0];

            InitFrogs(assetCollection.TongueRendererPrefab, new[] {firstFrog}, spawnPointManager.FrogPositions);
            assetCollection.UI.Show(null);
            
            EnemyManager enemyManager = new EnemyManager(AssetCollection.FrogSkinCollection.CurrentSkin, spawnPointManager, arenaDescription.SpawnDescription);
            SpawnPointsAnimation spawnPointsAnimation =
                new SpawnPointsAnimation(spawnPointManager, AssetCollection.FrogSkinCollection.CurrentSkin);
            
            TongueSystem tongueSystem = new TongueSystem(Frogs, runTimeData);
            FingerControlSystem fingerControlSystem = new FingerControlSystem(AssetCollection.Camera, Frogs, runTimeData);
            IUpdatable inputSystem;
            if (Input.touchSupported)
            {
                inputSystem = new TouchInputMobileSystem(fingerControlSystem);   
            }
            else
            {
                inputSystem = new MouseInputMockSystem(fingerControlSystem);   
            }

            FrogAnimationControl frogAnimationControl = new FrogAnimationControl(fingerControlSystem, Frogs);

            TutorialPages tutorialPages = Instantiate(AssetCollection.FrogSkinCollection.CurrentSkin.TutorialPages, transform);
            // The tutorial drives Frogs[0] and sets TutorialShown in RunTimeData.Options.
            TutorialSystem tutorialSystem = new TutorialSystem(Frogs[0], enemyManager, tutorialPages, RunTimeData.Options);

            tutorialSystem.Completed += OnTutorialCompleted;
            // tongueSystem sits in both lists: its Init sets the resting tongue tips that its
            // UpdateTime later shoots from.
            _initializables = new IInitializable[]
            {
                spawnPointsAnimation,
                tongueSystem,
                spawnPointManager.BugsSpawnPoints,
                tutorialSystem
            };

            _updatables = new IUpdatable[]
            {
                spawnPointManager.BugsSpawnPoints,
                inputSystem,
                frogAnimationControl,
                tongueSystem,
                enemyManager,
                tutorialSystem,
                new DestroyEnemiesSystem(enemyManager)
            };

            // Only enemyManager is registered for tear-down.
            _tearDowns = new ITearDown[] {enemyManager};
        }

        private void OnTutorialCompleted()
        {
            AssetCollection.UI.SoloWinScreen.Show(true, null);
        }
    }
}
