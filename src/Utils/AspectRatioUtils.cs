using UnityEngine;
using Utils.Enums;

namespace Utils
{
    public static class AspectRatioUtils
    {
        private static readonly float[] Ratios = { 4f / 3f, 3f / 2f, 16f / 10f, 16f / 9f, 18f / 9f, 19f / 9f, 19.5f / 9f, 20f / 9f };

        /// <summary>
        /// The ratio nearest to the screen's long side over its short side, in either orientation.
        /// </summary>
        public static AspectRatio Aspect()
        {
            float ratio = (float) Mathf.Max(Screen.width, Screen.height) / Mathf.Min(Screen.width, Screen.height);
            int nearest = 0;

            for (int i = 1; i < Ratios.Length; i++)
            {
                if (Mathf.Abs(Ratios[i] - ratio) < Mathf.Abs(Ratios[nearest] - ratio))
                {
                    nearest = i;
                }
            }

            return (AspectRatio) nearest;
        }
    }
}
