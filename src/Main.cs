/*
 * Builds cartesian products, permutations and repeated selections as lazy sequences of sequences,
 * each by feeding a running result and a new part to Combiner.Combine. CartesianProduct wraps each
 * item as a one-element sequence first, Permuter recurses on the input minus one position, and
 * Chooser folds the same items in count times.
 */
using System.Collections.Generic;

namespace MelraLix
{
	/// <summary>
    /// Primer for computing combinations and permutations.
    /// </summary>
    public static class CartesianProduct
    {
        public static IEnumerable<IEnumerable<T>> Combinations<T>(params IEnumerable<T>[] input)
        {
            // Starts from an empty sequence of sequences, so with no groups the result is empty.
            IEnumerable<IEnumerable<T>> result = new T[0][];
            foreach (IEnumerable<T> group in input)
            {
                result = Combiner.Combine(result, Combinations(group));
            }
            return result;
        }
        static IEnumerable<IEnumerable<T>> Combinations<T>(IEnumerable<T> input)
        {
            foreach (T item in input)
            {
                yield return new[] { item };
            }
        }
    }

	/// <summary>
    /// Primer for computing combinations and permutations.
    /// </summary>
    public static class Permuter
    {
        public static IEnumerable<IEnumerable<T>> Permute<T>(IEnumerable<T> input)
        {
            int i = 0;
            foreach (T item in input)
            {
                // The input is enumerated again for each item, so it must give the same order
                // every time; for a,b,c at i=1, Skipper passes a,c to the recursive call.
                foreach (IEnumerable<T> p in Combiner.Combine(item, Permute(Skipper(input, i++))))
                {
                    yield return p;
                }
            }
        }
        static IEnumerable<T> Skipper<T>(IEnumerable<T> input, int skipIndex)
        {
            int i = 0;
            foreach (T item in input)
            {
                // Compares before incrementing, so only the item at position skipIndex is dropped,
                // even when values repeat.
                if (skipIndex == i++)
                {
                    continue;
                }
                yield return item;
            }
        }
    }

	/// <summary>
    /// Primer for computing combinations and permutations.
    /// </summary>
    public static class Chooser
    {
        public static IEnumerable<IEnumerable<T>> Choose<T>(IEnumerable<T> items, int count)
        {
            IEnumerable<IEnumerable<T>> result = new T[0][];
            // With count zero or less the loop never runs and the empty starting sequence is
            // returned.
            for (int i = 0; i < count; i++)
            {
                result = Combiner.Combine(result, CartesianProduct.Combinations(items));
            }
            return result;
        }
    }
}
