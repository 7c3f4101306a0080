namespace FENVOTRO.Utilities
{
    /// <summary>
    /// Easing curves that map t in [0, 1] to a value that is 0 at t = 0 and 1 at t = 1.
    /// </summary>
    public static class Smooth
    {
        public enum SmoothType { Linear, EaseIn, EaseOut, EaseInOut }

        public static float Ease(SmoothType type, float t)
        {
            switch (type)
            {
                case SmoothType.EaseIn: return t * t;
                case SmoothType.EaseOut: return t * (2 - t);
                case SmoothType.EaseInOut: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
                default: return t;
            }
        }
    }
}
