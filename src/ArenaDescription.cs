/*
 * Serializable arena entry: a display name plus its spawn description and spawn point manager.
 */
using System;

namespace GarbeRix
{
  [Serializable]
  public class ArenaDescription
  {
    public string Name;
    
    public SpawnDescription SpawnDescription;
    
    public SpawnPointManager SpawnPointManager;
  }
}
