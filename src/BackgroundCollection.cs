/*
 * Asset listing background prefabs, each with the camera clear colour used while it is shown;
 * BackgroundManager indexes it by skin.
 */
using System;
using UnityEngine;

namespace GarbeRix
{
  [CreateAssetMenu]
  public class BackgroundCollection : ScriptableObject
  {
    public BackgroundDescription[] Backgrounds;
  }

  [Serializable]
  public class BackgroundDescription
  {
    public GameObject BackgroundPrefab;
    public Color CameraColor;
  }
}
