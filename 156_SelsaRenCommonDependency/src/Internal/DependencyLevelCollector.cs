/*
 * Stores a level number for pairs of dependencies, keeping the lowest value set for each pair. A
 * pair and its reverse count as one key. SetLevel records or lowers a level, and GetLevel finds it
 * in either direction or returns -1. LastCalled and LastCalledIsParent let the one-argument
 * GetLevel pair a dependency with the last called one, in the order the flag chooses.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Dependency.Internal
{
    internal class DependencyLevelCollector
    {
        private class DependencyPair
        {
            private readonly Dependency finish;
            private readonly Dependency start;

            public DependencyPair( Dependency first, Dependency second )
            {
                start = first;
                finish = second;
            }

            internal Dependency Finish => finish;
            internal Dependency Start => start;
        }

        /// <summary>
        /// Equals is order-sensitive, while XOR makes the hash symmetric, so a pair and its reverse
        /// land in the same bucket; GetInnerLevel tries both orders.
        /// </summary>
        private class DependencyPairComparer : IEqualityComparer<DependencyPair>
        {
            private readonly IEqualityComparer<Dependency> comparer;

            public DependencyPairComparer( IEqualityComparer<Dependency> comparer )
            {
                this.comparer = comparer;
            }

            public bool Equals( DependencyPair x, DependencyPair y )
            {
                if( x == null )
                {
                    throw new ArgumentNullException( "x" );
                }
                if( y == null )
                {
                    throw new ArgumentNullException( "y" );
                }
                return comparer.Equals( x.Start, y.Start ) && comparer.Equals( x.Finish, y.Finish );
            }

            public int GetHashCode( DependencyPair obj )
            {
                if( obj == null )
                {
                    throw new ArgumentNullException( "obj" );
                }
                // When Start and Finish hash the same, the result is 0.
                return comparer.GetHashCode( obj.Start ) ^ comparer.GetHashCode( obj.Finish );
            }
        }

        private readonly IEqualityComparer<DependencyPair> comparer;
        private readonly Dictionary<DependencyPair, int> data;
        private Dependency2 lastCalled;
        private bool lastCalledIsParent;

        public DependencyLevelCollector( IEqualityComparer<Dependency> equalityCompare )
        {
            comparer = new DependencyPairComparer( equalityCompare );
            data = new Dictionary<DependencyPair, int>( comparer );
        }

        internal Dependency2 LastCalled
        {
            get => lastCalled;
            set => lastCalled = value;
        }

        internal bool LastCalledIsParent
        {
            get => lastCalledIsParent;
            set => lastCalledIsParent = value;
        }

        internal void Clear( ) => data.Clear( );

        /// <summary>
        /// -1 when neither order of the pair is stored.
        /// </summary>
        internal int GetLevel( Dependency start, Dependency finish )
        {
            var result = -1;
            var innerLevel = this.GetInnerLevel( start, finish );
            if( innerLevel != null )
            {
                data.TryGetValue( innerLevel, out result );
            }
            return result;
        }

        /// <summary>
        /// When LastCalledIsParent is true, the lookup is (finish, lastCalled); otherwise it is
        /// (lastCalled, finish). -1 when nothing was called.
        /// </summary>
        internal int GetLevel( Dependency finish )
        {
            if( lastCalled != null )
            {
                if( lastCalledIsParent )
                {
                    return GetLevel( finish, lastCalled );
                }
                return GetLevel( lastCalled, finish );
            }
            return -1;
        }

        /// <summary>
        /// A stored level can only go down: stored 3 with level 2 becomes 2, while level 5 leaves
        /// 3. If the reverse pair is stored, it is updated under its stored order.
        /// </summary>
        internal void SetLevel( Dependency start, Dependency finish, int level )
        {
            var innerLevel = GetInnerLevel( start, finish );
            if( innerLevel != null )
            {
                data.TryGetValue( innerLevel, out var storedLevel );
                if( storedLevel > level )
                {
                    data[ innerLevel ] = level;
                }
            }
            else
            {
                data.Add( new DependencyPair( start, finish ), level );
            }
        }

        /// <summary>
        /// Returns the stored orientation of the pair, so callers index data with the key that
        /// actually exists, or null.
        /// </summary>
        private DependencyPair GetInnerLevel( Dependency start, Dependency finish )
        {
            var dependencyPair = new DependencyPair( start, finish );
            if( !data.ContainsKey( dependencyPair ) )
            {
                dependencyPair = new DependencyPair( finish, start );
                if( !data.ContainsKey( dependencyPair ) )
                {
                    dependencyPair = null;
                }
            }
            return dependencyPair;
        }
    }
}
