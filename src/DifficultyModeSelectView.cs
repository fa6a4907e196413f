/*
 * Cycles a label through the difficulty names of an assigned DifficultyConfig, wrapping at both
 * ends as the next and previous buttons step the index.
 */
using System;
using TMPro;
using UnityEngine;

namespace GarbeRix
{
  public class DifficultyModeSelectView : MonoBehaviour
  {
    private int _currentIndex;

    public int CurrentIndex
    {
      get => _currentIndex;
      // Wraps past the last difficulty to 0 and from -1 to the last; with four difficulties, next
      // from 3 gives 0 and previous from 0 gives 3. Needs at least one difficulty.
      set
      {
        _currentIndex = value;

        if (_currentIndex > DifficultyConfig.Difficulties.Count - 1)
        {
          _currentIndex = 0;
        }

        if (_currentIndex == -1)
        {
          _currentIndex = DifficultyConfig.Difficulties.Count - 1;
        }

        var difficulty = DifficultyConfig.Difficulties[_currentIndex];
        _label.text = difficulty.Name;
      }
    }

    [SerializeField] private TextMeshProUGUI _label;

    /// <summary>
    /// Not serialized, so it must be assigned from code before Start reads it.
    /// </summary>
    [NonSerialized, HideInInspector] public DifficultyConfig DifficultyConfig;

    private void Start()
    {
      CurrentIndex = 0;
    }

    public void OnNextClick()
    {
      CurrentIndex++;
    }

    public void OnPrevClick()
    {
      CurrentIndex--;
    }
  }
}
