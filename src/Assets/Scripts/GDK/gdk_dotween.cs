using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.GDK
{
    /// <summary>
    /// On a popup prefab, makes the popup layers scale it in and out over 0.2 s with these eases.
    /// </summary>
    public class gdk_dotween : MonoBehaviour
    {
        public Ease showEase = Ease.Unset;
        public Ease hideEase = Ease.Unset;

        public Ease getShowEase()
        {
            return showEase;
        }
        public Ease getHideEase()
        {
            return hideEase;
        }
    }
}
