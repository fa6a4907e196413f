/*
 * Popup whose practice button hides it and starts a practice game.
 */
namespace GarbeRix
{
  public class BlockedPopup : Popup
  {
    public void OnPracticeClick()
    {
      HideAnimation();
      GameStarter.StartPractice(RunTimeData, UI.AssetCollection);
    }
  }
}
