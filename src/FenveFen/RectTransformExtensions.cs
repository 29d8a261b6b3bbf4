using UnityEngine;

namespace FenveFen
{
    public static class RectTransformExtensions
    {
        /// <summary>
        /// Moves the pivot to the centre, shifting anchoredPosition so the rect stays where it is.
        /// </summary>
        public static void CenterPivot(this RectTransform rect)
        {
            Vector2 shift = new Vector2(0.5f, 0.5f) - rect.pivot;
            rect.pivot = new Vector2(0.5f, 0.5f);
            rect.anchoredPosition += new Vector2(shift.x * rect.sizeDelta.x, shift.y * rect.sizeDelta.y);
        }
    }
}
