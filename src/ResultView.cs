/*
 * Shows one frog's caught count as text in a result row.
 */
using TMPro;
using UnityEngine;

namespace GarbeRix
{
    public class ResultView : MonoBehaviour
    {
        public TextMeshProUGUI Label;
        
        /// <summary>
        /// The count is written as a plain integer, e.g. 7 shows as "7".
        /// </summary>
        public void Set(int catched)
        {
            Label.text = catched.ToString();
        }

        public void SetWinner(bool isWinner)
        {
        }
    }
}
