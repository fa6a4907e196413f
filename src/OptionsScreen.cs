/*
 * Options menu that binds the sound and music toggles and the skin picker to the shared
 * OptionsState in RunTimeData. OnInject copies the saved values into the toggles, and Start
 * subscribes to their changes; toggling music also calls MusicManager.UpdateState so the mute
 * applies at once. SetSkin clamps the index, highlights the matching skin button and, only when
 * the skin actually changes, switches the skin collection and respawns the background.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GarbeRix
{
    public class OptionsScreen : Screen
    {
        public ToggleButton MusicButton;
        public GameObject RestoreButton;
        public SkinButtonView[] SkinButtons;
        public ToggleButton SoundButton;

        private OptionsState OptionsState => RunTimeData.Options;

        public void Start()
        {
            SoundButton.StateChanged += () => OptionsState.SoundOn = SoundButton.IsOn;

            MusicButton.StateChanged += () =>
            {
                OptionsState.MusicOn = MusicButton.IsOn;
                RunTimeData.MusicManager.UpdateState();
            };

            RestoreButton.SetActive(Application.platform == RuntimePlatform.IPhonePlayer);
        }

        public void OnRestoreButton()
        {
        }

        public override void OnShow()
        {
            SetSkin(OptionsState.Skin);
        }

        protected override void OnInject()
        {
            SoundButton.IsOn = OptionsState.SoundOn;
            MusicButton.IsOn = OptionsState.MusicOn;
            SetSkin(OptionsState.Skin);
        }

        private void SetSkin(int skinIndex)
        {
            // An index past the end of the skin list falls back to skin 0, e.g. a saved 5 with 3
            // skins becomes 0.
            if (skinIndex >= UI.AssetCollection.FrogSkinCollection.SkinDescriptions.Count)
            {
                skinIndex = 0;
            }

            foreach (var skinButtonView in SkinButtons)
            {
                // Null entries and buttons without a Selected marker are skipped.
                skinButtonView?.Selected?.SetActive(skinButtonView.SkinId == skinIndex);
            }

            if (OptionsState.Skin != skinIndex)
            {
                OptionsState.Skin = skinIndex;
                UI.AssetCollection.FrogSkinCollection.SetSkin(skinIndex);
                RunTimeData.BackgroundManager.Spawn();
            }
        }

        public void OnSkinClick(SkinButtonView skinButtonView)
        {
            // Any skin other than 0 requires SkinBought; otherwise the buy screen opens and the
            // selection is left unchanged.
            if (skinButtonView.SkinId > 0 && !OptionsState.SkinBought)
            {
                GoTo(UI.BuyScreen);
            }
            else
            {
                SetSkin(skinButtonView.SkinId);
            }
        }

        public void OnBackButtonClick()
        {
            GoTo(UI.MainMenuScreen);
        }
    }
}
