/*
 * Replaces the scene background with the one matching the current skin option, also setting the
 * camera background colour.
 */
using UnityEngine;

namespace GarbeRix
{
  public class BackgroundManager
  {
    private readonly BackgroundCollection _backgroundCollection;
    private readonly Camera _camera;
    private readonly OptionsState _optionsState;

    public BackgroundManager(BackgroundCollection backgroundCollection, Camera camera, OptionsState optionsState)
    {
      _backgroundCollection = backgroundCollection;
      _camera = camera;
      _optionsState = optionsState;
    }

    public GameObject CurrentBackground { get; private set; }

    public void Spawn()
    {
      // Unity's object truth test is false both before the first spawn and after the previous
      // background has been destroyed.
      if (CurrentBackground)
      {
        CurrentBackground.SelfDestroy();
      }

      // The skin index selects the entry directly, so Backgrounds needs an entry for every skin
      // value.
      var background = _backgroundCollection.Backgrounds[_optionsState.Skin];

      _camera.backgroundColor = background.CameraColor;
      CurrentBackground = Object.Instantiate(background.BackgroundPrefab);
    }
  }
}
