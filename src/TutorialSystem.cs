/*
 * Walks the player through the tutorial as a stage machine driven by events. Aimimg ends on the
 * frog's first selection change; WaitKillAll ends when a kill leaves the enemy manager empty and a
 * bee appears; Bees turns into BeesFail if any bee gets grabbed; and every kill in those two
 * stages spawns another bee. The first bee whose TimesUp fires moves to Completed, which hides the
 * pages, marks the tutorial as shown and raises Completed. Each stage change shows and hides the
 * matching TutorialPages objects.
 */
using System;
using System.Linq;
using UnityEngine;

namespace GarbeRix
{
    public class TutorialSystem : IInitializable, IUpdatable
    {
        public enum Stage
        {
            None,
            Aimimg,
            Bees,
            BeesFail,
            WaitKillAll,
            Completed
        }

        private readonly EnemyManager _enemyManager;
        private readonly Frog _frog;
        private readonly OptionsState _options;
        private readonly TutorialPages _tutorialPages;


        public Stage CurrentStage;

        public TutorialSystem(Frog frog,
            EnemyManager enemyManager, TutorialPages tutorialPages, OptionsState options)
        {
            _frog = frog;
            _enemyManager = enemyManager;
            _tutorialPages = tutorialPages;
            _options = options;
        }

        public void Init()
        {
            _frog.SelectionChanged += OnSelectionChanged;
            // Init sets the first stage directly rather than through GoTo, so it shows FirstTouch
            // itself.
            CurrentStage = Stage.Aimimg;
            // TutorialShown stays false until Completed is reached.
            _options.TutorialShown = false;
            _tutorialPages.FirstTouch.SetActive(true);
            _tutorialPages.NoBees.SetActive(false);
            _tutorialPages.BeesFail.SetActive(false);
            _enemyManager.KillAll();
            _enemyManager.SpawnBugsOnAllPoints();
            // EnemyKilled is subscribed last, so kills raised during KillAll reach no handler
            // here.
            _enemyManager.EnemyKilled += OnEnemyKilled;
        }

        private void OnSelectionChanged(bool selected)
        {
            // The selected flag is not read: selecting and deselecting both count.
            if (CurrentStage == Stage.Aimimg)
            {
                GoTo(Stage.WaitKillAll);
            }
            else if (CurrentStage == Stage.BeesFail)
            {
                _tutorialPages.BeesFail.gameObject.SetActive(false);
            }
            else if (CurrentStage == Stage.Bees)
            {
                _tutorialPages.NoBees.gameObject.SetActive(false);
            }
        }

        public event Action Completed;

        private void GoTo(Stage stage)
        {
            CurrentStage = stage;

            switch (stage)
            {
                case Stage.Aimimg:
                    _tutorialPages.FirstTouch.gameObject.SetActive(true);
                    break;

                case Stage.Bees:
                    _tutorialPages.CatchAllMessage.gameObject.SetActive(false);
                    _tutorialPages.NoBees.gameObject.SetActive(true);
                    break;
                case Stage.BeesFail:
                    _tutorialPages.NoBees.gameObject.SetActive(false);
                    _tutorialPages.BeesFail.gameObject.SetActive(true);
                    break;
                case Stage.WaitKillAll:
                    _tutorialPages.CatchAllMessage.gameObject.SetActive(true);
                    _tutorialPages.FirstTouch.gameObject.SetActive(false);
                    break;
                case Stage.Completed:
                    _tutorialPages.NoBees.gameObject.SetActive(false);
                    _tutorialPages.BeesFail.gameObject.SetActive(false);
                    _tutorialPages.FirstTouch.gameObject.SetActive(false);
                    // Unsubscribing stops further kills from spawning bees once the tutorial is
                    // done.
                    _enemyManager.EnemyKilled -= OnEnemyKilled;
                    _options.TutorialShown = true;
                    Completed?.Invoke();
                    break;
            }
        }

        public void UpdateTime(float delta)
        {
            if (CurrentStage == Stage.Bees)
            {
                // A mouse press hides the NoBees page but keeps the stage.
                if (Input.GetMouseButtonDown(0))
                {
                    _tutorialPages.NoBees.gameObject.SetActive(false);
                }

                for (int i = 0; i < _enemyManager.Bees.Count; i++)
                {
                    var bee = _enemyManager.Bees.ElementAtOrDefault(i);
                    if (bee == null)
                        continue;

                    // Calling GoTo(BeesFail) for several grabbed bees only repeats the same page
                    // toggles.
                    if (bee.State == EnemyState.Grabbed)
                    {
                        GoTo(Stage.BeesFail);
                    }
                }
            }
        }

        private void OnTimesUp(Enemy enemy)
        {
            // Each bee is subscribed when spawned and unsubscribed here when its time runs out.
            enemy.TimesUp -= OnTimesUp;
            GoTo(Stage.Completed);
        }

        private void OnEnemyKilled(Enemy enemy)
        {
            if (CurrentStage == Stage.WaitKillAll)
            {
                if (_enemyManager.Count == 0)
                {
                    GoTo(Stage.Bees);
                    var bee = _enemyManager.SpawnBeeOnRandomRoute();
                    bee.TimesUp += OnTimesUp;
                }
            }
            else if (CurrentStage == Stage.Bees || CurrentStage == Stage.BeesFail)
            {
                // In Bees and BeesFail, each kill is replaced by a new bee on a random route.
                var bee = _enemyManager.SpawnBeeOnRandomRoute();
                    bee.TimesUp += OnTimesUp;
            }
        }
    }
}
