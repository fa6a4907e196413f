/*
 * Scene component gathering the configs, prefabs, camera, audio sources and UI reference that
 * other code reads from one place, with every field set in the Inspector.
 */
using UnityEngine;

namespace GarbeRix
{
  public class AssetCollection : MonoBehaviour
  {
    public ArenaCollection ArenaCollection;
    public BackgroundCollection BackgroundCollection;
    public Camera Camera;
    public DifficultyConfig DifficultyConfig;
    public EffectsCollection EffectsCollection;
    public FrogSkinCollection FrogSkinCollection;
    public GoalCollection GoalCollection;
    public LevelManager LevelManager;
    public AudioSource MusicSource;
    public AudioSource SoundSource;
    public TongueRenderer TongueRendererPrefab;
    public UI UI;
  }
}
