// Stand-in for the DOTween asset, not DOTween itself: only the tween that src/ starts, stepped by the
// frame step of the Unity stand-in.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        // Moves the local y from where it is to endValue, linearly over duration seconds of frames.
        public static void DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            var tween = target.gameObject.AddComponent<LocalMoveY>();
            tween.from = target.localPosition.y;
            tween.to = endValue;
            tween.duration = duration;
        }
    }

    internal class LocalMoveY : MonoBehaviour
    {
        internal float from, to, duration, elapsed;

        private void Update()
        {
            if (elapsed >= duration)
                return;
            elapsed += Time.deltaTime;
            Vector3 position = transform.localPosition;
            position.y = elapsed >= duration ? to : from + (to - from) * elapsed / duration;
            transform.localPosition = position;
        }
    }
}
