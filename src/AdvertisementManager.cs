/*
 * Counts finished games in PlayerPrefs under "GamePlayed" and shows a Unity ad on every fifth
 * counted game, registering one game at teardown.
 */
using UnityEngine;
using UnityEngine.Advertisements;

namespace GarbeRix
{
  public class AdvertisementManager : ITearDown
  {
    public int GamePlayed;

    public AdvertisementManager()
    {
      GamePlayed = PlayerPrefs.GetInt("GamePlayed", 0);
    }

    public void TearDown()
    {
      RegisterGamePlayed();
    }

    public void RegisterGamePlayed()
    {
      // A game that ends with no ad ready is not counted at all; when one is ready, a count of 4
      // becomes 5 and the ad is shown.
      if (Advertisement.IsReady())
      {
        GamePlayed++;
        if (GamePlayed % 5 == 0)
        {
          Advertisement.Show();
        }

        PlayerPrefs.SetInt("GamePlayed", GamePlayed);
      }
    }
  }
}
