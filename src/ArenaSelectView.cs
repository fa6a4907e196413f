/*
 * Cycles a label through the arena names of an assigned ArenaCollection, wrapping at both ends as
 * the next and previous buttons step the index.
 */
using System;
using TMPro;
using UnityEngine;

namespace GarbeRix
{
  public class ArenaSelectView : MonoBehaviour
  {
    private int _currentIndex;

    public int CurrentIndex
    {
      get => _currentIndex;
      // Wraps past the last arena to 0 and from -1 to the last; with three arenas, next from 2
      // gives 0 and previous from 0 gives 2. The list must hold at least one arena.
      set
      {
        _currentIndex = value;

        if (_currentIndex > ArenaCollection.Arenas.Count - 1)
        {
          _currentIndex = 0;
        }

        if (_currentIndex == -1)
        {
          _currentIndex = ArenaCollection.Arenas.Count - 1;
        }

        var arenaDescription = ArenaCollection.Arenas[_currentIndex];
        _label.text = arenaDescription.Name;
      }
    }

    [SerializeField] private TextMeshProUGUI _label;

    /// <summary>
    /// Not serialized, so it has to be assigned from code before Start sets the index.
    /// </summary>
    [NonSerialized, HideInInspector] public ArenaCollection ArenaCollection;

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
