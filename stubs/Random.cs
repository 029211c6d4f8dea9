// Stand-in for the Unity engine's UnityEngine.Random: headless, for running the game's scripts under .NET.
// A seeded System.Random, so runs are repeatable; EngineLoop.Reset reseeds it with a fixed seed. Its state
// is the seed and the count of values drawn since, and setting it replays those draws.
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
            set { s_Seed = value; s_Rng = new System.Random(value); s_Draws = 0; }
        }

        static int s_Draws;

        /// <summary>Where the generator stands: its seed and how many values it has given since.</summary>
        public struct State
        {
            internal int seed;
            internal int draws;
        }

        public static State state
        {
            get { return new State { seed = s_Seed, draws = s_Draws }; }
            set
            {
                seed = value.seed;
                for (int i = 0; i < value.draws; i++)
                    s_Rng.NextDouble();
                s_Draws = value.draws;
            }
        }

        /// <summary>A float in [0, 1].</summary>
        public static float value { get { s_Draws++; return (float)s_Rng.NextDouble(); } }

        /// <summary>Float range, both ends included.</summary>
        public static float Range(float min, float max) { return min + (max - min) * value; }

        /// <summary>Int range, upper end excluded; returns min when max &lt;= min.</summary>
        public static int Range(int min, int max)
        {
            if (max <= min) return min;
            s_Draws++;
            return s_Rng.Next(min, max);
        }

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
