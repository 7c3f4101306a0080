/*
 * Oscillates a color back and forth every frame and sends it through onUpdateColor. It either
 * blends startColor to endColor through an easing curve or, when m_changeAlphaOnly is set, changes
 * only the alpha between startAlpha and endAlpha, keeping RGB from the current color. Start sets
 * the time origin, and Restart rewinds it and re-enables Update. The stop methods send a final
 * color and disable the component, which stops Update.
 */
using UnityEngine;
using UnityEngine.Events;

namespace FENVOTRO.Utilities
{
    public class PulseColor : MonoBehaviour
    {
        #region Instance variables
        [SerializeField] private bool m_changeAlphaOnly;

        /// <summary>
        /// frequency is the time in seconds for one sweep from start to end. A full round trip back
        /// takes twice as long.
        /// </summary>
        [Tooltip("Lower value = faster, Higher value = slower")]
        public float frequency = 0.5f;

        [ShowIf("m_changeAlphaOnly", false, true), ColorUsage(true, true)] 
        public Color startColor;
        [ShowIf("m_changeAlphaOnly", false, true), ColorUsage(true, true)] 
        public Color endColor;

        [ShowIf("m_changeAlphaOnly", true, true)]
        public float startAlpha = 1;
        [ShowIf("m_changeAlphaOnly", true, true)] 
        public float endAlpha;

        public float startOffset;
        public Smooth.SmoothType easeType;

        public DynamicColorEvent onUpdateColor;
        public float currentLerpValue { get; private set; }
        public Color currentColor { get; private set; }

        /// <summary>
        /// Time origin of the pulse. It lies ahead of the current time when startOffset is
        /// positive.
        /// </summary>
        private float m_startTime;
        #endregion

        #region Unity Methods
        private void Start()
        {
            ResetTimer();
        }

        private void Update()
        {
            // PingPong folds elapsed time into a range of 0..frequency and back, and dividing by
            // frequency normalizes it to 0..1. For example, with frequency 0.5, 0.7 s elapsed
            // gives 0.3/0.5 = 0.6 on the way back down.
            currentLerpValue = Mathf.PingPong(Time.time - m_startTime, frequency) / frequency;
            if(m_changeAlphaOnly)
            {
                // Alpha mode lerps linearly without the ease curve, and it reuses RGB from the
                // previous frame's color.
                currentColor = new Color(currentColor.r, currentColor.g, currentColor.b, Mathf.Lerp(startAlpha, endAlpha ,currentLerpValue));
            }
            else
            {
                currentColor = UnityEngine.Color.Lerp(startColor, endColor, Smooth.Ease(easeType, currentLerpValue));
            }

            onUpdateColor.Invoke(currentColor);

        }
        #endregion

        public void Restart()
        {
            ResetTimer();
            // Recomputes and sends the color at once, so listeners see the rewound value without
            // waiting for the next Update.
            currentLerpValue = Mathf.PingPong(Time.time - m_startTime, frequency) / frequency;
            if (m_changeAlphaOnly)
            {
                currentColor = new Color(currentColor.r, currentColor.g, currentColor.b, Mathf.Lerp(startAlpha, endAlpha, currentLerpValue));
            }
            else
            {
                currentColor = UnityEngine.Color.Lerp(startColor, endColor, Smooth.Ease(easeType, currentLerpValue));
            }

            onUpdateColor.Invoke(currentColor);
            enabled = true;
        }

        /// <summary>
        /// Freezes the pulse at one end: withEndColor picks endColor or endAlpha, otherwise the
        /// start values are used.
        /// </summary>
        public void StopWithColorSelectedColor(bool withEndColor)
        {
            if (m_changeAlphaOnly)
            {
                currentColor = new Color(currentColor.r, currentColor.g, currentColor.b, withEndColor ? endAlpha : startAlpha);
            }
            else
            {
                currentColor = withEndColor ? endColor : startColor;
            }

            onUpdateColor.Invoke(currentColor);
            enabled = false;
        }

        public void Stop()
        {
            // Unlike StopWithColorSelectedColor, this sends startColor whole, whatever
            // m_changeAlphaOnly is.
            currentColor = startColor;
            onUpdateColor.Invoke(currentColor);
            enabled = false;
        }

        public void ResetTimer()
        {
            // A positive startOffset moves the origin forward, which shifts the phase of the
            // pulse.
            m_startTime = Time.time + startOffset;
        }
    }
}
