// The host's part: builds the objects that the game's scene would hold (screens, assets and the
// prefabs under an inactive holder). Art and clips are blank placeholders with names.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GarbeRix;
using TMPro;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;
using Screen = GarbeRix.Screen;

namespace Example
{
    /// <summary>
    /// Builds in code every object the game scene needs and wires them into one EntryPoint, through
    /// which the host reaches UI and RunTimeData.
    /// </summary>
    public class Scene
    {
        /// <summary>
        /// Pixel size given to the camera, which WorldToScreenPoint in the host uses for the
        /// coordinates it prints.
        /// </summary>
        public const int Width = 540, Height = 960;
        /// <summary>
        /// One entry per skin set; each name is prefixed to that set's prefab and asset names, and
        /// its index sets the background's red channel.
        /// </summary>
        private static readonly string[] SetNames = {"", "Human"};

        public EntryPoint EntryPoint;
        private Transform _prefabs;
        /// <summary>
        /// One show and one hide asset are shared by every screen and popup; only the show asset
        /// has Shows set.
        /// </summary>
        private PlayableAsset _show, _hide;

        public RunTimeData RunTimeData => EntryPoint.RunTimeData;
        public UI UI => EntryPoint.UI;

        public static Scene Build(bool launcher = false, bool touch = false)
        {
            // Reset runs before any object is created and touch support is set before building, so
            // everything BuildAll makes sees both.
            EngineLoop.Reset();
            Input.touchSupported = touch;
            var scene = new Scene();
            scene.BuildAll(launcher);
            return scene;
        }

        private void BuildAll(bool launcher)
        {
            // Prefabs are parented under this inactive holder so they stay templates rather than
            // live objects; the holder is validated on its own at the end.
            var holder = new GameObject("Prefabs");
            holder.SetActive(false);
            _prefabs = holder.transform;
            _show = Asset<PlayableAsset>("Show");
            _show.Shows = true;
            _hide = Asset<PlayableAsset>("Hide");

            var camera = Node("MainCamera").AddComponent<Camera>();
            camera.transform.position = new Vector3(0, 0, -10);
            camera.orthographicSize = 8;
            camera.pixelWidth = Width;
            camera.pixelHeight = Height;

            var assets = Node("AssetCollection").AddComponent<AssetCollection>();
            assets.Camera = camera;
            assets.MusicSource = Node("MusicSource").AddComponent<AudioSource>();
            assets.SoundSource = Node("SoundSource").AddComponent<AudioSource>();
            assets.ArenaCollection = Arenas();
            assets.BackgroundCollection = Asset<BackgroundCollection>("Backgrounds");
            // One background per set: set 0 gets camera color (0, 0.5, 0.8) and set 1 gets (0.2,
            // 0.5, 0.8).
            assets.BackgroundCollection.Backgrounds = SetNames.Select((set, i) => new BackgroundDescription
            {
                BackgroundPrefab = Prefab<SpriteRenderer>(set + "PondBackground").gameObject,
                CameraColor = new Color(0.2f * i, 0.5f, 0.8f)
            }).ToArray();
            assets.DifficultyConfig = Difficulties();
            var boom = Prefab<ParticleSystem>("TongueIntersectionBoom");
            boom.main.duration = 0.5f;
            assets.EffectsCollection = new EffectsCollection {TongueIntersectionBoom = boom.gameObject};
            assets.FrogSkinCollection = Asset<FrogSkinCollection>("FrogSkins");
            // The three color assets are shared by every set, so each set ends up with three
            // skins, frog1 to frog3, one per color.
            var colors = new[] {"Green", "Blue", "Red"}.Select(SkinColor).ToArray();
            for (int set = 0; set < SetNames.Length; set++)
            {
                assets.FrogSkinCollection.SkinDescriptions.Add(SkinSet(SetNames[set], colors));
            }

            var goals = Asset<GoalCollection>("Goals");
            var timeGoal = Asset<TimeGoalConfig>("TimeGoal");
            timeGoal.Time = 60;
            var pointsGoal = Asset<TargetPointsGoalConfig>("TargetPointsGoal");
            pointsGoal.Amount = 5;
            var roundsGoal = Asset<WildWestGoalConfig>("WildWestGoal");
            roundsGoal.Rounds = 3;
            // The order here, time then points then rounds, matches the goal views built for
            // GameModeSelectView, which pairs GoalViews[i] with Goals[i].
            goals.Goals.AddRange(new GoalConfig[] {timeGoal, pointsGoal, roundsGoal});
            assets.GoalCollection = goals;
            assets.LevelManager = Asset<LevelManager>("Levels");
            // Frog2Skin values are skin ids of the form SkinSet builds from color indexes, frog1
            // to frog3.
            assets.LevelManager.Levels.Add(new LevelDescription {Frog2Skin = "frog2", AIDifficulty = 0, ArenaId = 0, Goal = pointsGoal});
            assets.LevelManager.Levels.Add(new LevelDescription {Frog2Skin = "frog3", AIDifficulty = 1, ArenaId = 1, Goal = timeGoal});
            assets.TongueRendererPrefab = TongueRenderer();
            assets.UI = BuildUI();

            // The EntryPoint is added only after the asset collection is complete, and it gets the
            // same UI object as the assets.
            EntryPoint = Node("EntryPoint").AddComponent<EntryPoint>();
            EntryPoint.AssetCollection = assets;
            EntryPoint.UI = assets.UI;

            if (launcher)
            {
                // The launcher config takes the first two skins of the first set, both owned by
                // the player, for a PvP game on arena 0 with the time goal.
                var skins = assets.FrogSkinCollection.SkinDescriptions[0].Skins;
                var testLauncher = Node("TestGameLauncher").AddComponent<TestGameLauncher>();
                testLauncher.Config = new GameConfig
                {
                    Mode = GameMode.Pvp, Goal = timeGoal, ArenaId = 0,
                    Frogs = skins.Take(2).Select(s => new FrogConfig
                        {Owner = Owner.Player, Prefab = s.Prefab, SkinColorData = s.SkinColorData}).ToArray()
                };
            }

            // FindObjectsOfType returns active objects only, so the inactive prefab holder is left
            // out of this loop and validated afterwards; the roots are listed before any is
            // validated.
            foreach (var root in Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).ToList())
            {
                EngineLoop.Validate(root.gameObject);
            }

            EngineLoop.Validate(holder);
        }

        private ArenaCollection Arenas()
        {
            // Both pond arenas share one spawn description with default configs; the tutorial
            // arena has its own, with StartLifeTime 1000 and StartSpeed 2, and positions for one
            // frog.
            var arenas = Asset<ArenaCollection>("Arenas");
            var spawnDescription = new SpawnDescription {Bug = new BugConfig(), MovingEnemy = new MovingEnemyConfig()};
            arenas.Arenas.Add(new ArenaDescription
            {
                Name = "Lily Pond", SpawnDescription = spawnDescription,
                SpawnPointManager = Arena("LilyPond", new[] {(-3f, -2f), (0f, 0f), (3f, -2f), (-3f, 2f), (3f, 2f)}, 2)
            });
            arenas.Arenas.Add(new ArenaDescription
            {
                Name = "Big Pond", SpawnDescription = spawnDescription,
                SpawnPointManager = Arena("BigPond", new[] {(-2f, -3f), (2f, -3f), (-3.5f, 0f), (3.5f, 0f), (-2f, 3f), (2f, 3f)}, 2)
            });
            arenas.TutorialArena = new ArenaDescription
            {
                Name = "Tutorial",
                SpawnDescription = new SpawnDescription
                    {Bug = new BugConfig {StartLifeTime = 1000}, MovingEnemy = new MovingEnemyConfig {StartSpeed = 2}},
                SpawnPointManager = Arena("TutorialPond", new[] {(-3f, 0f), (0f, 1f), (3f, 0f)}, 1)
            };
            return arenas;
        }

        /// <summary>Spawn points, the frog positions (the second at the top, turned 180 degrees)
        /// and one route across the pond.</summary>
        private SpawnPointManager Arena(string name, (float x, float y)[] points, int frogs)
        {
            var manager = Prefab<SpawnPointManager>(name);
            manager.BugsSpawnPoints = Node("BugsSpawnPoints", manager.transform).AddComponent<BugsSpawnPoints>();
            manager.BugsSpawnPoints.SpawnPoints = points.Select((p, i) =>
            {
                // Each (x, y) pair becomes a child SpawnPoint0, SpawnPoint1 and so on at that
                // local position, and the point's Transform field is set to its own transform.
                var point = Node("SpawnPoint" + i, manager.BugsSpawnPoints.transform, p.x, p.y).AddComponent<SpawnPoint>();
                point.Transform = point.transform;
                return point;
            }).ToArray();
            manager.FrogPositions = new[] {Node("Frog1Position", manager.transform, 0, -6.5f).transform};
            // Frog1 is placed at (0, -6.5) in every arena; with more than one frog, Frog2 is
            // appended at (0, 6.5), so frogs = 1 leaves a one-element array.
            if (frogs > 1)
            {
                var top = Node("Frog2Position", manager.transform, 0, 6.5f).transform;
                top.localRotation = Quaternion.Euler(0, 0, 180);
                manager.FrogPositions = manager.FrogPositions.Append(top).ToArray();
            }

            var route = Node("Route", manager.transform).AddComponent<LineSegmentsCollectionView>();
            // Each tuple is start x, start y, end x, end y: three vertical segments at x = -5.5, 0
            // and 5.5 make up the single route placed in Paths.
            route.LineSegmentsCollection.Segments = new[] {(-5.5f, -3f, -5.5f, 3f), (0f, -2f, 0f, 2f), (5.5f, -3f, 5.5f, 3f)}
                .Select(s => new LineSegmentsCollection.LineSegment {Start = new Vector3(s.Item1, s.Item2), End = new Vector3(s.Item3, s.Item4)})
                .ToList();
            manager.Paths = new[] {route};
            return manager;
        }

        private DifficultyConfig Difficulties()
        {
            var config = Asset<DifficultyConfig>("Difficulties");
            // Easy waits 2 per shot, sees targets only in the upper half of the viewport (y from
            // 0.5 to 1) and has NoShootBees set; Hard waits 1 with the full default viewport and a
            // faster, longer tongue.
            config.Difficulties.Add(new Difficulty
            {
                Name = "Easy", ReactionTime = 2, PossibleViewPort = new Rect(0, 0.5f, 1, 0.5f), NoShootBees = true,
                TongueData = new TongueData {Speed = 8, ReturningSpeed = 8, MaxDistance = 8}
            });
            config.Difficulties.Add(new Difficulty
            {
                Name = "Hard", ReactionTime = 1, TongueData = new TongueData {Speed = 12, ReturningSpeed = 12, MaxDistance = 10}
            });
            return config;
        }

        private SkinColorData SkinColor(string name)
        {
            var data = Asset<SkinColorData>(name);
            // Every color asset gets the same single color in group 0, the group that the frog's
            // SkinRepainter maps to its body renderer.
            data.Colors.Add(new SkinColorData.ColorData {GroupId = 0, Color = new Color(0.2f, 0.8f, 0.3f)});
            return data;
        }

        private SkinDescription SkinSet(string set, SkinColorData[] colors)
        {
            var frog = Frog(set + "Frog");
            var sounds = Asset<SoundCollection>(set + "Sounds");
            // Reflection fills each public AudioClip field of the sound collection with a clip
            // named set prefix plus field name; fields ending in Sound are made with 3 as the
            // second argument, the rest with 1.
            foreach (var field in typeof(SoundCollection).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            {
                field.SetValue(sounds, new AudioClip(set + field.Name, field.Name.EndsWith("Sound") ? 3 : 1));
            }

            // Buttons holds an array rather than a single AudioClip, so the loop above skips it
            // and it is set here.
            sounds.Buttons = new[] {new AudioClip(set + "Button")};
            return new SkinDescription
            {
                BugPrefab = Enemy<Enemy>(set + "Bug"), BeePrefab = Enemy<Bee>(set + "Bee"), FlyPrefab = Enemy<Fly>(set + "Fly"),
                RedLily = Lily(set + "RedLily"), GreenLily = Lily(set + "GreenLily"), Icon = new Sprite(set + "SetIcon"),
                Skins = colors.Select((color, i) => new FrogSkinCollection.FrogSkin
                    {Icon = new Sprite($"{set}Frog{i + 1}Icon"), Id = $"frog{i + 1}", Prefab = frog, SkinColorData = color}).ToList(),
                TutorialPages = TutorialPages(set + "TutorialPages"),
                SoundCollection = sounds
            };
        }

        private Frog Frog(string name)
        {
            var frog = Prefab<Frog>(name);
            frog.Animator = frog.gameObject.AddComponent<Animator>();
            // The collider has radius 1, and the single body renderer is registered under color
            // group 0, the group SkinColor writes.
            var collider = frog.gameObject.AddComponent<CircleCollider2D>();
            collider.radius = 1;
            frog.Collider = collider;
            var body = Node("Body", frog.transform).AddComponent<SpriteRenderer>();
            var repainter = frog.gameObject.AddComponent<SkinRepainter>();
            repainter.Colors.Add(new SkinRepainter.ColorData {GroupId = 0, Renderers = new[] {body}});
            frog.Parameters = new FrogAnimationParameters
            {
                LeftEye = Node("LeftEye", frog.transform, -0.4f, 0.4f).transform,
                RightEye = Node("RightEye", frog.transform, 0.4f, 0.4f).transform
            };
            frog.Tongue = new Tongue {TongueLine = new TongueLine {Radius = 1.2f}};
            return frog;
        }

        private T Enemy<T>(string name) where T : Enemy
        {
            // Each enemy kind is its own component type; the collider is stored on the enemy,
            // while the animator is only added to the object.
            var enemy = Prefab<T>(name);
            enemy.gameObject.AddComponent<Animator>();
            enemy.Collider = enemy.gameObject.AddComponent<CircleCollider2D>();
            return enemy;
        }

        private Lily Lily(string name)
        {
            var lily = Prefab<Lily>(name);
            lily.Animator = lily.gameObject.AddComponent<Animator>();
            return lily;
        }

        private TutorialPages TutorialPages(string name)
        {
            // Each page is a label on the pages canvas that starts inactive.
            var pages = Prefab<TutorialPages>(name);
            pages.gameObject.AddComponent<Canvas>();
            GameObject Page(string page, string text)
            {
                var label = Label(page, pages.transform, text);
                label.gameObject.SetActive(false);
                return label.gameObject;
            }

            pages.FirstTouch = Page("FirstTouch", "Touch your frog, aim and let go to shoot");
            pages.CatchAllMessage = Page("CatchAllMessage", "Catch all the bugs");
            pages.NoBees = Page("NoBees", "Don't catch the bees");
            pages.BeesFail = Page("BeesFail", "Bees sting! Leave them alone");
            return pages;
        }

        private TongueRenderer TongueRenderer()
        {
            var renderer = Prefab<TongueRenderer>("TongueRenderer");
            renderer.LineRenderer = Node("Line", renderer.transform).AddComponent<LineRenderer>();
            renderer.TongueEnd = Node("TongueEnd", renderer.transform).AddComponent<SpriteRenderer>();
            return renderer;
        }

        /// <summary>
        /// Each screen is made by Screen with a callback that fills its content; button object
        /// names are the names the host's click command looks up.
        /// </summary>
        private UI BuildUI()
        {
            var ui = Node("UI").AddComponent<UI>();
            ui.MainMenuScreen = Screen<MainMenuScreen>(ui, (s, c) =>
            {
                Button("OnPracticeClick", c, s.OnPracticeClick);
                Button("OnPvpClick", c, s.OnPvpClick);
                Button("OnOptionsClick", c, s.OnOptionsClick);
            });
            ui.OptionsScreen = Screen<OptionsScreen>(ui, (s, c) =>
            {
                s.SoundButton = Toggle("SoundButton", c);
                s.MusicButton = Toggle("MusicButton", c);
                // Some names recur across screens, such as OnBackButtonClick or BackToMenu; click
                // only sees buttons on active objects, so when just one screen's content is active
                // the name reaches that screen.
                s.RestoreButton = Button("OnRestoreButton", c, s.OnRestoreButton).gameObject;
                s.SkinButtons = new[] {0, 1}.Select(id =>
                {
                    // Skin buttons carry ids 0 and 1; each click passes its own view to
                    // OnSkinClick, and the Selected image sits under the view.
                    var view = Node("Skin" + id, c).AddComponent<SkinButtonView>();
                    view.SkinId = id;
                    view.Selected = Image($"Skin{id}Selected", view.transform, "Selected").gameObject;
                    view.gameObject.AddComponent<Button>().onClick.AddListener(() => s.OnSkinClick(view));
                    return view;
                }).ToArray();
                Button("OnBackButtonClick", c, s.OnBackButtonClick);
            });
            ui.BuyScreen = Screen<BuyScreen>(ui, (s, c) =>
            {
                s.Price = Label("Price", c);
                Button("OnBuyClick", c, s.OnBuyClick);
                Button("OnBackButtonClick", c, s.OnBackButtonClick);
                s.LoadingPopup = Popup<Popup>("LoadingPopup", c);
                Label("Loading", s.LoadingPopup.transform, "Loading...");
                s.Error = Popup<TextPopup>("ErrorPopup", c);
                s.Error.Text = Label("ErrorText", s.Error.transform);
            });
            ui.PvpGameModeSettingsScreen = Screen<PvpGameModeSettingsScreen>(ui, (s, c) =>
            {
                s.ArenaSelectView = Node("ArenaSelectView", c).AddComponent<ArenaSelectView>();
                // The label goes into the private _label field by reflection; GetField returns
                // null if the field is missing, and SetValue then throws.
                SetPrivate(s.ArenaSelectView, "_label", Label("ArenaLabel", s.ArenaSelectView.transform));
                Button("ArenaSelectView.OnNextClick", s.ArenaSelectView.transform, s.ArenaSelectView.OnNextClick);
                Button("ArenaSelectView.OnPrevClick", s.ArenaSelectView.transform, s.ArenaSelectView.OnPrevClick);
                var modes = s.GameModeSelectView = Node("GameModeSelectView", c).AddComponent<GameModeSelectView>();
                var time = Node("TimeGoalView", modes.transform).AddComponent<TimeGoalUIView>();
                time.Amount = Label("GoalTime", time.transform);
                var points = Node("TargetPointsView", modes.transform).AddComponent<TargetPointUIView>();
                points.Amount = Label("GoalPoints", points.transform);
                var rounds = Node("WildWestView", modes.transform).AddComponent<WildWestGoalUI>();
                rounds.Amount = Label("GoalRounds", rounds.transform);
                modes.GoalViews = new GoalUIView[] {time, points, rounds};
                Button("GameModeSelectView.OnNextClick", modes.transform, modes.OnNextClick);
                Button("GameModeSelectView.OnPrevClick", modes.transform, modes.OnPrevClick);
                s.Frog1 = Chooser("Frog1", c);
                s.Frog2 = Chooser("Frog2", c);
                // The blocked-skin popup holds the blocked icon and its own OnPracticeClick
                // button, which stays hidden while the popup is inactive.
                var popup = Popup<BlockedPopup>("BlockedSkinInfoPopup", c);
                s.BlockedSkinInfoPopup = popup;
                s.BlockedIcon = Image("BlockedIcon", popup.transform, null);
                Button("OnPracticeClick", popup.transform, popup.OnPracticeClick);
                Button("OnStartButtonClick", c, s.OnStartButtonClick);
                Button("OnBackButton", c, s.OnBackButton);
            });
            ui.GameUI = Screen<GameUI>(ui, (s, c) =>
            {
                s.PointLabels = new[] {Label("Frog1Points", c), Label("Frog2Points", c)};
                // The timer is created with a RectTransform so the cast below holds; it starts
                // inactive.
                var timer = new GameObject("Timer", typeof(RectTransform));
                timer.transform.SetParent(c, false);
                timer.AddComponent<Image>().sprite = new Sprite("TimerBar");
                timer.SetActive(false);
                s.TimerTransform = (RectTransform)timer.transform;
                Button("OnPauseClick", c, s.OnPauseClick);
            });
            ui.PauseScreen = Screen<PauseScreen>(ui, (s, c) =>
            {
                Button("BackToGame", c, s.BackToGame);
                Button("GoToMenu", c, s.GoToMenu);
            });
            ui.PvpWinScreen = Screen<PvpWinScreen>(ui, (s, c) =>
            {
                s.ResultViews = new[] {"Result1", "Result2"}.Select(n =>
                {
                    var view = Node(n + "View", c).AddComponent<ResultView>();
                    view.Label = Label(n, view.transform);
                    return view;
                }).ToArray();
                Button("OnRestartClick", c, s.OnRestartClick);
                Button("BackToMenu", c, s.BackToMenu);
                Button("Hide", c, s.Hide);
            });
            ui.SoloWinScreen = Screen<SoloWinScreen>(ui, (s, c) =>
            {
                s.Win = Image("Win", c, "WinBanner").gameObject;
                s.Lose = Image("Lose", c, "LoseBanner").gameObject;
                s.PopupRoot = Node("PopupRoot", c);
                s.PopupIcon = Image("PopupIcon", s.PopupRoot.transform, null);
                Button("OnPopupClick", s.PopupRoot.transform, s.OnPopupClick);
                s.WinRoot = Label("WinPanel", c, "Level complete").gameObject;
                Button("OnRestartClick", c, s.OnRestartClick);
                Button("OnGoToMapClick", c, s.OnGoToMapClick);
                Button("BackToMenu", c, s.BackToMenu);
            });
            return ui;
        }

        /// <summary>A screen object named after its class; its director shows a content child.</summary>
        private T Screen<T>(UI ui, System.Action<T, Transform> fill) where T : Screen
        {
            var screen = Node(typeof(T).Name, ui.transform).AddComponent<T>();
            var content = Node("Content", screen.transform);
            content.SetActive(false);
            screen.Director = screen.gameObject.AddComponent<PlayableDirector>();
            screen.Director.Binding = content;
            screen.ShowAnimation = _show;
            screen.HideAnimation = _hide;
            fill(screen, content.transform);
            return screen;
        }

        private T Popup<T>(string name, Transform parent) where T : Popup
        {
            var popup = Node(name, parent).AddComponent<T>();
            // A popup binds its director to its own object and starts inactive, so controls under
            // it are hidden until it is activated.
            popup.PlayableDirector = popup.gameObject.AddComponent<PlayableDirector>();
            popup.PlayableDirector.Binding = popup.gameObject;
            popup.Show = _show;
            popup.Hide = _hide;
            popup.gameObject.SetActive(false);
            return popup;
        }

        private FrogChoserView Chooser(string name, Transform parent)
        {
            // Buttons are named after the chooser, such as Frog1.OnNext, so the two choosers'
            // buttons differ for the click command.
            var chooser = Node(name, parent).AddComponent<FrogChoserView>();
            chooser.FrogIcon = Image(name + "Icon", chooser.transform, null);
            chooser.Lock = Image(name + "Lock", chooser.transform, "Lock").gameObject;
            Button(name + ".OnNext", chooser.transform, chooser.OnNext);
            Button(name + ".OnPrev", chooser.transform, chooser.OnPrev);
            return chooser;
        }

        private ToggleButton Toggle(string name, Transform parent)
        {
            var toggle = Node(name, parent).AddComponent<ToggleButton>();
            toggle.Image = toggle.gameObject.AddComponent<Image>();
            toggle.OnSprite = new Sprite(name + "On");
            toggle.OffSprite = new Sprite(name + "Off");
            // A Button on the same object forwards clicks to the toggle's OnClick; the two sprites
            // are named after the toggle with On and Off appended.
            toggle.gameObject.AddComponent<Button>().onClick.AddListener(toggle.OnClick);
            return toggle;
        }

        private static Button Button(string name, Transform parent, UnityEngine.Events.UnityAction action)
        {
            var button = Node(name, parent).AddComponent<Button>();
            button.onClick.AddListener(action);
            return button;
        }

        private static TextMeshProUGUI Label(string name, Transform parent, string text = "")
        {
            var label = Node(name, parent).AddComponent<TextMeshProUGUI>();
            label.text = text;
            return label;
        }

        private static Image Image(string name, Transform parent, string sprite)
        {
            var image = Node(name, parent).AddComponent<Image>();
            // A null sprite name leaves the image without a sprite, which the host's show prints
            // as none.
            image.sprite = sprite == null ? null : new Sprite(sprite);
            return image;
        }

        /// <summary>
        /// Prefabs become children of the inactive holder, so BuildAll sets _prefabs before the
        /// first call.
        /// </summary>
        private T Prefab<T>(string name) where T : Component => Node(name, _prefabs).AddComponent<T>();

        private static T Asset<T>(string name) where T : ScriptableObject, new()
        {
            var asset = ScriptableObject.CreateInstance<T>();
            asset.name = name;
            return asset;
        }

        private static GameObject Node(string name, Transform parent = null, float x = 0, float y = 0)
        {
            var node = new GameObject(name);
            // Parenting passes false so no world position is kept, then the local position is set
            // with z 0; with no parent the node is a root object.
            node.transform.SetParent(parent, false);
            node.transform.localPosition = new Vector3(x, y);
            return node;
        }

        private static void SetPrivate(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
