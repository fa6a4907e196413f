/*
 * Popup that also exposes a text label for its message.
 */
using TMPro;

namespace GarbeRix
{
    public class TextPopup : Popup
    {
        public TextMeshProUGUI Text;
    }
}
