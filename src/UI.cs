/*
 * Keeps references to every UI screen and tracks which one is current. Inject stores the asset
 * collection and hands this UI and the runtime data to each screen. Start then shows the main
 * menu. Show swaps screens by playing the old screen's hide animation and the new screen's show
 * animation. It refuses any swap while either screen's director is still playing.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;

namespace GarbeRix
{
    public class UI : MonoBehaviour, ITearDown
    {
        [NonSerialized]
        public AssetCollection AssetCollection;
        public BuyScreen BuyScreen;
        public GameUI GameUI;
        public MainMenuScreen MainMenuScreen;
        public OptionsScreen OptionsScreen;
        public PauseScreen PauseScreen;
        public PvpGameModeSettingsScreen PvpGameModeSettingsScreen;
        public PvpWinScreen PvpWinScreen;
        public SoloWinScreen SoloWinScreen;
        /// <summary>
        /// Stays null until the first successful Show.
        /// </summary>
        private Screen _currentScreen;

        public Screen CurrentScreen => _currentScreen;

        /// <summary>
        /// True when no screen is current or its show or hide animation has stopped.
        /// </summary>
        public bool CanTranslate => this._currentScreen == null ||
                                    this._currentScreen.Director.state != PlayState.Playing;

        public void TearDown()
        {
            GameUI.TearDown();
        }

        public void Inject(AssetCollection assetCollection, RunTimeData runTimeData)
        {
            this.AssetCollection = assetCollection;
            
            GameUI.Inject(this, runTimeData);
            MainMenuScreen.Inject(this, runTimeData);
            OptionsScreen.Inject(this, runTimeData);
            PauseScreen.Inject(this, runTimeData);
            PvpGameModeSettingsScreen.Inject(this, runTimeData);
            PvpWinScreen.Inject(this, runTimeData);
            SoloWinScreen.Inject(this, runTimeData);
            BuyScreen.Inject(this, runTimeData);
        }
        
        public void Start()
        {
            Show(MainMenuScreen);
        }
        
        /// <summary>
        /// Returns true only when a non-null screen becomes current. Passing null hides and clears
        /// the current screen.
        /// </summary>
        public bool Show(Screen nextScreen)
        {
            if (_currentScreen == nextScreen)
            {
                return false;
            }
            
            // A null next screen passes this check through the null-conditional operator.
            if (_currentScreen?.Director.state == PlayState.Playing
                || nextScreen?.Director.state == PlayState.Playing)
            {
                return false;
            }

            // Unity's bool conversion also treats a destroyed screen as absent.
            if (_currentScreen)
            {
                _currentScreen.Director?.Play(_currentScreen.HideAnimation);
            }

            _currentScreen = nextScreen;
            if (_currentScreen)
            {
                _currentScreen.Director?.Play(_currentScreen.ShowAnimation);
                _currentScreen.OnShow();
                return true;
            }

            return false;
        }
    }
}
