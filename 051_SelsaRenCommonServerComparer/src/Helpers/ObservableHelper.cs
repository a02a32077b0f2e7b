using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SelsaRen.Common.ServerComparer.Helpers
{
    /// <summary>
    /// Helper class that's only purpose is to add bulk add support to ObservableCollection
    /// </summary>
    internal static class ObservableHelper
    {
        /// <summary>
        /// Extenstion method that adds the missing AddRange method to ObservableCollection
        /// </summary>
        /// <param name="col">The collection to add to.</param>
        /// <param name="toAdd">The collection that contains new elements to add.</param>
        public static void AddRange(this ObservableCollection<ComparedObject> col, IEnumerable<ComparedObject> toAdd)
        {
            // An empty toAdd leaves col unchanged and raises no events, and a null toAdd throws
            // once enumeration starts. Passing col itself as toAdd throws
            // InvalidOperationException, because the collection changes while it is being
            // enumerated.
            foreach (var item in toAdd)
            {
                // Each Add raises its own CollectionChanged notification, so adding n items raises
                // n events, not one batch event.
                col.Add(item);
            }
        }
    }
}
