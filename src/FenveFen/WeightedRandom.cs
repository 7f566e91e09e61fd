/*
 * Picks an index at random with probability proportional to its weight. CalcLookups turns the
 * weights into running totals scaled to end at 1, and PrecalculatedRandomW searches them with a
 * uniform random value. RandomW does both steps; callers that draw often can keep the lookups and
 * call PrecalculatedRandomW alone.
 */
using System;
using UnityEngine;

namespace FenveFen
{
	public static class WeightedRandom
	{
		/// <summary>
		/// Example: weights {1, 3} total 4 and give lookups {0.25, 1.0}.
		/// </summary>
		public static float[] CalcLookups(float[] weights)
		{
			float total_weight = 0;
			for (int i = 0; i < weights.Length; i++) {
				total_weight += weights[i];
			}

			float[] lookups = new float[weights.Length];
			for (int i = 0; i < weights.Length; i++) {
				lookups[i] = weights[i] / total_weight + (i == 0 ? 0 : lookups[i-1]);
			}
			return lookups;
		}

		/// <summary>
		/// Fewer than two entries give index 0. With {0.25, 1.0}, a needle of 0.1 moves hi to -1
		/// and returns mid, 0; a needle of 0.5 moves lo to 1, where 1.0 &gt;= 0.5 returns 1.
		/// </summary>
		static int binary_search(float needle, float[] lookups)
		{
			int hi = lookups.Length - 1;
			int lo = 0;
			int mid = 0;

			if (lookups.Length < 2) {
				return 0;
			}

			while (lo < hi) {
				mid = (hi + lo) / 2;

				if (lookups[mid] < needle) {
					lo = mid + 1;
				} else if (lookups[mid] > needle) {
					hi = mid - 1;
				} else {
					return mid;
				}
			}

			if (lo != hi) {
				return mid;
			} else {
				return lookups[lo] >= needle ? lo : lo + 1;
			}
		}

		public static int RandomW(float[] weights)
		{
			float[] lookups = CalcLookups(weights);
			return PrecalculatedRandomW(lookups);
		}

		public static int PrecalculatedRandomW(float[] lookups)
		{
			if (lookups.Length > 0) {
				return binary_search(UnityEngine.Random.value, lookups);
			}
			// -1 marks an empty lookup table.
			return -1;
		}
	}
}
