/*
 * Runs a one-shot color transition from flashColor to endColor over duration seconds, shaped by an
 * easing curve, and reports the color through onUpdateColor every frame. Enabling the component
 * starts it when activateOnEnable is set, and Activate starts it on demand. Each call starts a
 * separate coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FENVOTRO.Utilities;

namespace FENVOTRO.Utilities
{
    public class FlashColor : MonoBehaviour
    {
        public bool activateOnEnable = true;
        public UnityEngine.Color flashColor;
        public UnityEngine.Color endColor;
        public float duration = 0.5f;
        public Smooth.SmoothType easeType;
        public float currentLerpValue { get; private set; }
        public UnityEngine.Color currentColor { get; private set; }

        public DynamicColorEvent onUpdateColor;

        #region Unity Methods
        private void OnEnable()
        {
            if (activateOnEnable) Activate();
        }
        #endregion

        public void Activate()
        {
            StartCoroutine(FlashRoutine());
        }

        private IEnumerator FlashRoutine()
        {
            float startTime = Time.time;
            currentLerpValue = 0;
            currentColor = flashColor;

            do
            {
                // The first notification sends flashColor unchanged, and the loop yields before it
                // advances, so listeners get one color per frame.
                onUpdateColor.Invoke(currentColor);
                yield return null;

                // Progress is elapsed time over duration, clamped to 0..1. For example, 0.25 s
                // into a 0.5 s flash gives 0.5, which the ease curve reshapes before the lerp.
                currentLerpValue = Mathf.Clamp01((Time.time - startTime) / duration);
                currentColor = UnityEngine.Color.Lerp(flashColor, endColor, Smooth.Ease(easeType, currentLerpValue));
            } while (currentLerpValue < 1);

            // The loop exits without sending the color computed at progress 1, so endColor is set
            // and sent here as the last notification.
            currentLerpValue = 1;
            currentColor = endColor;
            onUpdateColor.Invoke(currentColor);
        }
    }
}
