/*
 * Array helpers that replace the caller's array, passed by ref, with a newly built array of a
 * different length; other references to the old array keep its old contents.
 */
namespace ProGroups {
	using System;
	using System.Linq;
	internal static class ArrayExt {
		
		public static void Add<T>(ref T[] array, T val) {
			var new_array = new T[array.Length + 1];
			Array.Copy(array, new_array, array.Length);
			new_array[array.Length] = val;
			array = new_array;
		}

		public static void AddRange<T>(ref T[] array, T[] values) {
			var new_array = new T[array.Length + values.Length];
			Array.Copy(array, new_array, array.Length);
			Array.Copy(values, 0, new_array, array.Length, values.Length);
			array = new_array;
		}
		
		public static void Remove<T>(ref T[] array, T value) {
			array = array.Where( x => ! value.Equals(x) ).ToArray();
		}

		public static void Remove<T>(ref T[] array, T[] values) {
			array = array.Where( x => ! values.Contains(x) ).ToArray();
		}

		public static void RemoveAt<T>(ref T[] array, int index) {
			var new_array = new T[array.Length - 1];
			for (int i = 0; i < array.Length; i++) {
				if ( i == index ) {
					continue;
				}
				// Elements after index move down one slot: removing index 1 from [a, b, c] gives
				// [a, c].
				new_array[i > index ? i - 1 : i] = array[i];
			}
			array = new_array;
		}
	}

}
