using System;
using System.Collections.Generic;

namespace SelsaRen.Common.ServerComparer
{
    /// <summary>
    /// The comparison options class.
    /// </summary>
    public class ComparisonOptions
    {
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether to ignore system objects.
        /// </summary>
        /// <value>
        ///   true if [ignore system objects]; otherwise, false.
        /// </value>
        public bool IgnoreSystemObjects { get; set; }

        /// <summary>
        /// Gets or sets the ignore object type flag value.
        /// </summary>
        /// <value>
        ///   The ignore object type dictionary.
        /// </value>
        public Dictionary<ObjectType, bool> IgnoreObjectType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to ignore text case in name.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [ignore text case in name]; otherwise, <c>false</c>.
        /// </value>
        public bool IgnoreTexCaseInName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the compared result should ignore text case.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [ignore text case]; otherwise, <c>false</c>.
        /// </value>
        public bool IgnoreTextCase { get; set; }

        #endregion

        #region Private members

        /// <summary>
        /// The engine performing the comparison.
        /// </summary>
        internal ServerComparerEngine Engine;

        /// <summary>
        /// Gets or sets the compare result set.
        /// </summary>
        /// <value>
        /// The compare result set.
        /// </value>
        internal CompareResultset Resultset { get; set; }

        #endregion

        public ComparisonOptions()
        {
            // System objects are ignored by default, and no object type is ignored.
            IgnoreSystemObjects = true;

            IgnoreObjectType = new Dictionary<ObjectType, bool>();
            // Every enum value gets an entry, so the indexer lookups in ServerComparer never throw
            // on a dictionary built here.
            foreach (ObjectType item in Enum.GetValues(typeof(ObjectType)))
            {
                IgnoreObjectType.Add(item, false);
            }
        }
    }
}
