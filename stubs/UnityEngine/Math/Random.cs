// Stand-in for the Unity engine (UnityEngine maths): UnityEngine.Random, backed by one static System.Random.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static readonly object gate = new object();
        static int s_Seed = Environment.TickCount;
        static System.Random s_Rng = new System.Random(s_Seed);

        /// <summary>
        /// A seed here gives a different sequence from the same seed in Unity, because the numbers
        /// come from System.Random and not from Unity's own generator.
        /// </summary>
        public static void InitState(int seed)
        {
            lock (gate) { s_Seed = seed; s_Rng = new System.Random(seed); }
        }

        [Obsolete("Deprecated. Use InitState() function or Random.state property instead.")]
        public static int seed { get => s_Seed; set => InitState(value); }

        // 0..1, both ends included, as Unity's.
        public static float value
        {
            get { lock (gate) return s_Rng.Next(0x1000001) / (float)0x1000000; }
        }

        // Max is included.
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;

        // Max is excluded; if max < min the result lies in (max, min]; if equal, min is returned.
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive) return minInclusive;
            long span = Math.Abs((long)maxExclusive - minInclusive);
            long r;
            lock (gate) r = s_Rng.NextInt64(span);
            return (int)(minInclusive < maxExclusive ? minInclusive + r : minInclusive - r);
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (p.sqrMagnitude <= 1f) return p;
                }
            }
        }

        public static Vector3 onUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = insideUnitSphere;
                    float sq = p.sqrMagnitude;
                    if (sq > 1E-06f) return p / MathF.Sqrt(sq);
                }
            }
        }

        // Uniformly distributed unit quaternion (Shoemake's method).
        public static Quaternion rotation
        {
            get
            {
                float u1 = value, a = Mathf.PI * 2f * value, b = Mathf.PI * 2f * value;
                float s1 = MathF.Sqrt(1f - u1), s2 = MathF.Sqrt(u1);
                return new Quaternion(s1 * MathF.Sin(a), s1 * MathF.Cos(a), s2 * MathF.Sin(b), s2 * MathF.Cos(b));
            }
        }
    }
}
