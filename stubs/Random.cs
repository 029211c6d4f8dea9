// Stand-in for the Unity engine's UnityEngine.Random: headless, for running the game's scripts under .NET.
// A seeded System.Random, so runs are repeatable; EngineLoop.Reset reseeds it with a fixed seed.
using System;

namespace UnityEngine
{
    public static class Random
    {
        internal const int DefaultSeed = 12345;
        static int s_Seed = DefaultSeed;
        static System.Random s_Rng = new System.Random(DefaultSeed);

        public static int seed
        {
            get { return s_Seed; }
            set { s_Seed = value; s_Rng = new System.Random(value); }
        }

        /// <summary>A float in [0, 1].</summary>
        public static float value { get { return (float)s_Rng.NextDouble(); } }

        /// <summary>Float range, both ends included.</summary>
        public static float Range(float min, float max) { return min + (max - min) * value; }

        /// <summary>Int range, upper end excluded; returns min when max &lt;= min.</summary>
        public static int Range(int min, int max) { return max <= min ? min : s_Rng.Next(min, max); }

        public static Vector2 insideUnitCircle
        {
            get
            {
                while (true)
                {
                    Vector2 v = new Vector2(value * 2f - 1f, value * 2f - 1f);
                    if (v.sqrMagnitude <= 1f) return v;
                }
            }
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 v = new Vector3(value * 2f - 1f, value * 2f - 1f, value * 2f - 1f);
                    if (v.sqrMagnitude <= 1f) return v;
                }
            }
        }
    }
}
