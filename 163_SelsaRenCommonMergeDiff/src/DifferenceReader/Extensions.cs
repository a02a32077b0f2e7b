/*
 * Supplies a Zip extension that pairs the elements of two sequences through a function and stops
 * when the shorter sequence ends, so three and two elements give two results.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.MergeDiff.DifferenceReader
{
    public static class Extensions
    {
        public static IEnumerable<T> Zip<A, B, T>(this IEnumerable<A> seqA, IEnumerable<B> seqB, Func<A, B, T> func)
        {
            if (seqA == null)
                throw new ArgumentNullException("seqA");

            if (seqB == null)
                throw new ArgumentNullException("seqB");

            // The null checks run at the call, because the iterator body below runs only once
            // enumeration starts.
            return Zip35Deferred(seqA, seqB, func);
        }

        private static IEnumerable<T> Zip35Deferred<A, B, T>(this IEnumerable<A> seqA, IEnumerable<B> seqB, Func<A, B, T> func)
        {
            using (IEnumerator<A> iteratorA = seqA.GetEnumerator())
            using (IEnumerator<B> iteratorB = seqB.GetEnumerator())
                while (iteratorA.MoveNext() && iteratorB.MoveNext())
                    yield return func(iteratorA.Current, iteratorB.Current);
        }
    }
}
