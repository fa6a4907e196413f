/*
 * Boots app-wide services when the scene starts. It restores saved options, applies the chosen
 * skin, and builds the sound, music and background managers in RunTimeData. It then hands
 * everything to the UI, and it writes the options back to disk when the app is paused.
 */
using System;
using System.IO;
using UnityEngine;

namespace GarbeRix
{
    public class EntryPoint : MonoBehaviour
    {
        public AssetCollection   AssetCollection;
        public RunTimeData       RunTimeData;
        public UI                UI;

        public void Awake()
        {
            RunTimeData = new RunTimeData();
            // Options are restored first because the skin index and all three managers read them.
            RunTimeData.Options = RestoreOptions();
            AssetCollection.FrogSkinCollection.SetSkin(RunTimeData.Options.Skin);
            RunTimeData.SoundManager = new SoundManager(AssetCollection.FrogSkinCollection, AssetCollection.SoundSource, RunTimeData.Options);
            RunTimeData.MusicManager = new MusicManager(AssetCollection.FrogSkinCollection, AssetCollection.MusicSource, RunTimeData.Options);
            RunTimeData.BackgroundManager = new BackgroundManager(AssetCollection.BackgroundCollection, AssetCollection.Camera, RunTimeData.Options);
            UI.Inject(AssetCollection, RunTimeData);
            RunTimeData.BackgroundManager.Spawn();
        }

        /// <summary>
        /// The options are stored as JSON under Unity's persistent data path.
        /// </summary>
        private static string OptionFilePath => Application.persistentDataPath + "/options";
        private void OnApplicationPause(bool pauseStatus)
        {
            // Only pausing (true) saves, not resuming; this is the only place options are written.
            if (pauseStatus)
            {
                var json = JsonUtility.ToJson(RunTimeData.Options);
                File.WriteAllText(OptionFilePath, json);
            }
        }

        private OptionsState RestoreOptions()
        {
            if (File.Exists(OptionFilePath))
            {
                // A read or parse error is logged and falls through to default options, so a
                // corrupt file does not stop startup.
                try
                {
                    var json = File.ReadAllText(OptionFilePath);
                    return JsonUtility.FromJson<OptionsState>(json);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }

            return new OptionsState();
        }

    }
}
