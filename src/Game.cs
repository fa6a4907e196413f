/*
 * Runs one match. StartGame stores the config and services, and CreateSystems builds the arena,
 * frogs, enemy manager, spawn logic, goal, input and AI, after which each system is initialized in
 * array order. While State is Playing, Update drives every updatable with the frame delta in a
 * fixed order. Reaching the goal sets Finished, which stops updates and shows the solo or PvP
 * result screen. TearDown releases the enemies, goal, ads and UI.
 */
using System.Linq;
using UnityEngine;

namespace GarbeRix
{
    public class Game : MonoBehaviour, ITearDown
    {
        /// <summary>
        /// All three arrays are filled in CreateSystems, and each array's order is the order its
        /// members are called.
        /// </summary>
        protected IInitializable[] _initializables;
        protected ITearDown[] _tearDowns;
        protected IUpdatable[] _updatables;
        public AssetCollection AssetCollection;
        public Frog[] Frogs;
        public GameConfig GameConfig;
        public RunTimeData RunTimeData;
        public GameState State;
        public GameMode Mode => GameConfig.Mode;

        public Goal Goal { get; set; }

        public void TearDown()
        {
            foreach (ITearDown teardown in _tearDowns)
            {
                teardown.TearDown();
            }
            AssetCollection.UI.TearDown();
        }

        private void Update()
        {
            // Any other state freezes every system.
            if (State == GameState.Playing)
            {
                foreach (var updatable in _updatables)
                {
                    updatable.UpdateTime(Time.deltaTime);
                }
            }
        }

        public void StartGame(AssetCollection assetCollection, RunTimeData runTimeData, GameConfig gameConfig)
        {
            // These fields are set before CreateSystems because it reads the AssetCollection and
            // RunTimeData fields, not only its parameters.
            GameConfig = gameConfig;
            AssetCollection = assetCollection;
            RunTimeData = runTimeData;
            State = GameState.Playing;
            CreateSystems(assetCollection, runTimeData, gameConfig);
            foreach (IInitializable initializable in _initializables)
            {
                initializable.Init();
            }
            RunTimeData.MusicManager.PlayGame();
        }

        protected virtual void CreateSystems(AssetCollection assetCollection, RunTimeData runTimeData, GameConfig gameConfig)
        {
            var advertisementManager = new AdvertisementManager();
            var arenaDescription = assetCollection.ArenaCollection.Arenas[gameConfig.ArenaId];
            SpawnPointManager spawnPointManager =
                Instantiate(arenaDescription.SpawnPointManager, transform);
            // Frogs are created before the GameUI, tongue, input, AI and animation systems that
            // receive the Frogs array.
            InitFrogs(assetCollection.TongueRendererPrefab, gameConfig.Frogs, spawnPointManager.FrogPositions);
            assetCollection.UI.GameUI.Init(Frogs);
            var skin = AssetCollection.FrogSkinCollection.CurrentSkin; 
            var enemyManager = new EnemyManager(skin, spawnPointManager,
                arenaDescription.SpawnDescription);
            var spawnPointsAnimation = new SpawnPointsAnimation(spawnPointManager, skin);

           
                var staticSpawnLogic = new StaticSpawnLogic(arenaDescription.SpawnDescription.Bug, enemyManager,
                    spawnPointManager.BugsSpawnPoints, RunTimeData);
                var movingSpawnLogic = new MovingSpawnLogic( arenaDescription.SpawnDescription.MovingEnemy, enemyManager, spawnPointManager, RunTimeData);
            
            var goalFactory = new GoalFactory(AssetCollection, this);
            Goal = goalFactory.Create(gameConfig.Goal);
            Goal.Reached += OnGoalReached;
            
            
            var tongueSystem = new TongueSystem(Frogs, runTimeData);
            var effectFactory = new EffectFactory(AssetCollection.EffectsCollection, tongueSystem);
            var fingerControlSystem = new FingerControlSystem(assetCollection.Camera, 
                Frogs, runTimeData);
            var aiControlSystem = new AIControlSystem(Frogs, assetCollection.Camera, enemyManager);
            var frogAnimationControl = new FrogAnimationControl(fingerControlSystem, Frogs);

            _initializables = new IInitializable[]
            {
                spawnPointsAnimation,
                Goal,
                tongueSystem,
                staticSpawnLogic,
                movingSpawnLogic,
                aiControlSystem,
                spawnPointManager.BugsSpawnPoints
            };
            _updatables = new IUpdatable[]
            {
                spawnPointManager.BugsSpawnPoints,
                Goal,
                Input.touchSupported ? new TouchInputMobileSystem(fingerControlSystem) : (IUpdatable)new MouseInputMockSystem(fingerControlSystem),
                frogAnimationControl,
                staticSpawnLogic,
                aiControlSystem,
                movingSpawnLogic,
                tongueSystem, 
                enemyManager,
                new DestroyEnemiesSystem(enemyManager)
            };
            _tearDowns = new ITearDown[]
            {
                enemyManager, Goal, advertisementManager
            };
            assetCollection.UI.Show(assetCollection.UI.GameUI);
        }

        
        


        
        protected void InitFrogs(TongueRenderer tongueRendererPrefab, FrogConfig[] frogs, Transform[] frogsPositions)
        {
            // Array.Resize sizes Frogs to the number of configs, creating the array if it is null.
            // frogsPositions needs at least as many entries as there are configs.
            System.Array.Resize(ref Frogs, frogs.Length);
            for (int i = 0; i < frogs.Length; i++)
            {
                var frogConfig = frogs[i];
                Frogs[i] = FrogSpawner.Spawn(frogConfig, frogsPositions[i]);
                if (frogConfig.Owner == Owner.Player)
                {
                    // Player frogs get the difficulty's tongue data; other frogs keep whatever
                    // their prefab carries.
                    Frogs[i].Tongue.Data = AssetCollection.DifficultyConfig.PlayerTongue;
                }
                // With worldPositionStays false, the prefab's local offset is kept relative to the
                // frog.
                var tongue = Instantiate(tongueRendererPrefab, Frogs[i].transform, false);
                tongue.Init(Frogs[i]);
                
                // The renderer is initialized with the frog first, then the frog with the
                // renderer.
                Frogs[i].Init(tongue);
            }
        }

        protected void OnGoalReached(Goal goal)
        {
            // Unsubscribing makes a second Reached do nothing here.
            goal.Reached -= OnGoalReached;
            State = GameState.Finished;
            if (Mode == GameMode.Solo)
            {
                // Solo mode reads Frogs[0] and Frogs[1], so it needs at least two frogs. Only
                // strictly more points wins, so a tie counts as a loss.
                bool result = Frogs[0].Points > Frogs[1].Points;
                Sprite skinIcon = null;
                if (result)
                {
                    // Progress advances only when the won level is the next uncompleted one:
                    // CompletedLevels 2 with CurrentLevel 2 becomes 3 and shows the icon of that
                    // level's Frog2Skin. Replaying an earlier level shows no icon.
                    // ElementAtOrDefault and ?. give null when the level index is past the list.
                    if (GameConfig.CurrentLevel == RunTimeData.Options.CompletedLevels)
                    {
                           RunTimeData.Options.CompletedLevels = GameConfig.CurrentLevel + 1;
                           skinIcon = AssetCollection.FrogSkinCollection.GetIconFor(AssetCollection.LevelManager.Levels.ElementAtOrDefault(GameConfig.CurrentLevel)?.Frog2Skin);
                    }
                }
                AssetCollection.UI.SoloWinScreen.Show(result, skinIcon);
            }
            else
            {
                AssetCollection.UI.PvpWinScreen.Show(Frogs);
            }
        }
    }
}
