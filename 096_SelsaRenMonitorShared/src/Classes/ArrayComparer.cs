/*
 * Compares arrays element by element with SequenceEqual. It hashes an array by joining its element
 * hash codes into one string and hashing that string, so arrays with equal content get equal
 * hashes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Monitor.Shared.Classes
{
    public class ArrayComparer<T> : IEqualityComparer<T[]> 
    {
        public bool Equals(T[] x, T[] y)
        {
            return x.SequenceEqual(y);
        }

        public int GetHashCode(T[] obj)
        {
            return obj.Aggregate(string.Empty, (s, i) => s + i.GetHashCode(), s => s.GetHashCode());
        }
    }
}
