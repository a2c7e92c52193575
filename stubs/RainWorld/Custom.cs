// Stand-in for the game's RWCustom helpers: vectors and the game's handle.
using System;
using UnityEngine;

namespace RWCustom
{
    public static class Custom
    {
        public static RainWorld rainWorld;

        /// <summary>A random unit vector.</summary>
        public static Vector2 RNV()
        {
            float angle = UnityEngine.Random.value * 2f * (float)Math.PI;
            return new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
        }

        public static Vector2 DirVec(Vector2 from, Vector2 to) => (to - from).normalized;

        public static bool DistLess(Vector2 a, Vector2 b, float dist) => (a - b).magnitude < dist;
    }

    public record struct IntVector2(int x, int y);
}
