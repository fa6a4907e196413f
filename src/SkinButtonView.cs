/*
 * Skin index of a picker button and its selected-state marker.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GarbeRix
{
    public class SkinButtonView : MonoBehaviour
    {
        public GameObject Selected;
        public int SkinId;
    }
}
