using System;
using System.Linq;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public static class EnumerableExtensions
{
    /// <summary>
    /// Stops at the end of the shorter sequence; the rest of the longer one is never read.
    /// </summary>
    public static IEnumerable<TResult> Zip<TFirst,TSecond,TResult>(
        this IEnumerable<TFirst> first, IEnumerable<TSecond> second, 
        Func<TFirst,TSecond,TResult> resultSelector)
    {
        // Checked here, outside the iterator, so a null selector throws at the call, not on first
        // enumeration.
        if (resultSelector == null)
        {
            throw new ArgumentNullException("resultSelector");
        }
        return CreateZipIterator(first, second, resultSelector);
    }

    static IEnumerable<TResult> CreateZipIterator<TFirst, TSecond, TResult>(
        IEnumerable<TFirst> first, IEnumerable<TSecond> second, 
        Func<TFirst,TSecond,TResult> selector)
    {
        using (IEnumerator<TFirst> first_enumerator = first.GetEnumerator())
        using (IEnumerator<TSecond> second_enumerator = second.GetEnumerator())
            while (first_enumerator.MoveNext() && second_enumerator.MoveNext())
                yield return selector(first_enumerator.Current, second_enumerator.Current);
    }

    /// <summary>
    /// Randomly sorts an IEnumerable, eg myList.Shuffle().ToList();
    /// The current implementation is not at all sophisticated but it generally provides a solid random shuffle.
    /// </summary>
    /// <remarks>
    /// This implementation provides a uniformly distributed Knuth Shuffle with O(n) complexity.
    /// </remarks>
    /// <remarks>
    /// http://en.wikipedia.org/wiki/Fisher-Yates_shuffle
    /// http://stackoverflow.com/questions/5807128/an-extension-method-on-ienumerable-needed-for-shuffling
    /// </remarks>
    public static IEnumerable<T> Shuffle<T>(this IEnumerable<T> source)
    {
        // Copies the source first so the swaps never touch the caller's collection.
        var elements = source.ToArray();
        for (var i = elements.Length - 1; i >= 0; i--)
        {
            // Picks from the slots 0..i not yet yielded; that slot then takes element i, so each
            // item is yielded exactly once.
            var swapIndex = Random.Range(0, i + 1);
            yield return elements[swapIndex];
            elements[swapIndex] = elements[i];
        }
    }

}
