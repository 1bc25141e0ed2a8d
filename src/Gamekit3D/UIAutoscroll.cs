/*
 * Moves the scroll view down and back up without end, in a coroutine started on every enable,
 * taking duration seconds per pass.
 */
namespace Gamekit3D
{
    using System.Collections;
    using UnityEngine;
    using UnityEngine.UI;

    public class UIAutoscroll : MonoBehaviour
    {
        public ScrollRect scrollRect;
        public Scrollbar scrollbar;

        public float scrollValue;
        public float duration = 30;

        private void OnEnable()
        {
            StartCoroutine(Scroller());
        }

        IEnumerator Scroller()
        {
            float t = 0;
            while (true)
            {
                t += Time.deltaTime / duration;
                // PingPong folds t into 0 to 1 and back, so the position is 1 (top) at t 0, 0
                // (bottom) at t 1 and 1 again at t 2.
                scrollRect.verticalNormalizedPosition = 1f - Mathf.PingPong(t, 1);
                yield return null;
            }
        }
    }
}
