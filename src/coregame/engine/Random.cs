/*
 * Seeded subtractive pseudo-random generator. The constructor fills a 56-slot table from the seed
 * and leaves slot 0 unused. Each draw subtracts the entry 21 slots further on from the current one
 * and writes the result back. The same seed always yields the same sequence, which lets a fight
 * built from one randomSeed replay identically. Every public draw goes through InternalSample, so
 * all of them share one stream.
 */
using System;
// ReSharper disable InconsistentNaming

namespace coregame.engine
{
    public sealed class Random
    {
        private const int Mbig = int.MaxValue;
        private const int Mseed = 161803398;
        private const int Mz = 0;
        private int _inext;
        private int _inextp;
        private readonly int[] _seedArray = new int[56];

        public Random(int seed)
        {
            int ii;
            int mj, mk;

            //Initialize our Seed array.
            //This algorithm comes from Numerical Recipes in C (2nd Ed.)
            int subtraction = seed == Int32.MinValue ? Mbig : Math.Abs(seed);
            // subtraction is Math.Abs(seed), except that int.MinValue, whose absolute value would
            // overflow, is mapped to Mbig.
            mj = Mseed - subtraction;
            _seedArray[55] = mj;
            mk = 1;
            for (int i = 1; i < 55; i++)
            { //Apparently the range [1..55] is special (Knuth) and so we're wasting the 0'th position.
                // 21 is coprime to 55, so ii visits each of slots 1..54 exactly once across this
                // loop; slot 55 was set above.
                ii = (21 * i) % 55;
                _seedArray[ii] = mk;
                mk = mj - mk;
                if (mk < 0) mk += Mbig;
                mj = _seedArray[ii];
            }
            for (int k = 1; k < 5; k++)
            {
                for (int i = 1; i < 56; i++)
                {
                    _seedArray[i] -= _seedArray[1 + (i + 30) % 55];
                    if (_seedArray[i] < 0) _seedArray[i] += Mbig;
                }
            }
            _inext = 0;
            _inextp = 21;
        }

        private double Sample()
        {
            return (InternalSample() * (1.0 / Mbig));
        }

        private int InternalSample()
        {
            int retVal;
            int locINext = _inext;
            int locINextp = _inextp;

            // Both cursors wrap from 55 back to 1, which keeps slot 0 out of use.
            if (++locINext >= 56) locINext = 1;
            if (++locINextp >= 56) locINextp = 1;
            retVal = _seedArray[locINext] - _seedArray[locINextp];

            if (retVal == Mbig) retVal--;
            // Adding Mbig folds a negative difference back into [0, Mbig), so draws are never
            // negative.
            if (retVal < 0) retVal += Mbig;
            _seedArray[locINext] = retVal;
            _inext = locINext;
            _inextp = locINextp;
            return retVal;
        }

        public int Next()
        {
            return InternalSample();
        }

        private double GetSampleForLargeRange()
        {
            int retVal = InternalSample();
            // The parity of a second draw picks the sign. Shifting by int.MaxValue - 1 and
            // dividing by 2 * int.MaxValue - 1 then maps the value to about [0, 1); for example, 0
            // lands near 0.5.
            bool negative = InternalSample() % 2 == 0;
            if (negative)
            {
                retVal = -retVal;
            }
            double d = retVal;
            d += (Int32.MaxValue - 1);
            d /= 2 * (uint)Int32.MaxValue - 1;
            return d;
        }

        public int Next(int minValue, int maxValue)
        {
            if (minValue > maxValue)
            {
                throw new InvalidOperationException();
            }
            // Computed as a long because the span can exceed int.MaxValue. For example,
            // Next(int.MinValue, int.MaxValue) gives 4294967295 and takes the large-range branch.
            long range = (long)maxValue - minValue;
            if (range <= (long)Int32.MaxValue)
            {
                return ((int)(Sample() * range) + minValue);
            }
            else
            {
                return (int)((long)(GetSampleForLargeRange() * range) + minValue);
            }
        }

        public int Next(int maxValue)
        {
            if (maxValue < 0)
            {
                throw new InvalidOperationException();
            }
            return (int)(Sample() * maxValue);
        }

        public double NextDouble()
        {
            return (Sample());
        }

        public void NextBytes(byte[] buffer)
        {
            if (buffer == null) throw new ArgumentNullException("buffer");
            for (int i = 0; i < buffer.Length; i++)
            {
                buffer[i] = (byte)(InternalSample() % (byte.MaxValue + 1));
            }
        }
    }
}
