/*
 * Picks a random index with probability proportional to its weight. CalcLookups turns the weights
 * into a normalised running total that ends at 1. PrecalculatedRandomW searches that table for a
 * Random.value draw, and RandomW does both steps in one call.
 */
using UnityEngine;

namespace FenveFen
{
    public static class WeightedRandom
    {
        //Возвращает массив интегральных весов
        public static float[] CalcLookups(float[] weights)
        {
            float s = 0.0f;
            for (int i = 0; i < weights.Length; ++i) 
            {
                s += weights[i];
            }

            float[] lookups = new float[weights.Length];

            for (int i = 0; i < weights.Length; ++i) 
            {
                // Each entry is its weight's share plus the previous entry; weights {1,3} give s=4
                // and lookups {0.25, 1.0}.
                lookups[i] = weights[i] / s + ((i == 0)? 0.0f: lookups[i-1]);
            }

            return lookups;
        }

        //Searches a lookup table [0.0,1.0] and returns the lowest index of the smallest value greater-or-equal too the needle. 
        private static int binary_search(float needle, float[] lookups)
        {
            int hi = lookups.Length - 1;
            int lo = 0;

            int mid = 0;

            // A one-entry table always maps to index 0.
            if(lookups.Length < 2)
                return 0;

            while(lo < hi) 
            {
                mid = (hi + lo) / 2;	

                // Drawing 0.6 on {0.25, 1.0}: mid=0, 0.25<0.6 so lo=1, the loop ends with lo==hi
                // and index 1 is returned.
                if(lookups[mid] < needle) 
                {
                    lo = mid + 1;
                }else if(lookups[mid] > needle) 
                {
                    hi = mid - 1;
                }else 
                {
                    return mid;
                }
            }

            // hi falls below lo only after a hi=mid-1 step, and then the last probed mid is
            // returned.
            if(hi != lo) 
                return mid;
            else 
                return (lookups[lo] >= needle)? lo : lo+1;

        }

        //Возвращает рандомный индекс по весам
        public static int RandomW(float[] weights)
        {
            //Подсчитываем интегральный массив
            float[] lookups = CalcLookups(weights);
            return PrecalculatedRandomW(lookups);
        }

        //Возвращает рандомный индекс по интегральным весам
        public static int PrecalculatedRandomW(float[] lookups)
        {
            // An empty table gives -1 rather than searching; Random.value lies in [0,1].
            if (lookups.Length > 0) 
                return binary_search (Random.value, lookups);
            else 
                return -1;
        }
    }
}
