/*
 * A list of OrderItem entries for sorting that also carries the warnings raised while it was
 * built.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.Dependency
{
    /// <summary>
    /// Represent a container OrderItem objects for sorting
    /// </summary>
    public class OrderItemSet : List<OrderItem>
    {
        #region Private fields
        /// <summary>
        /// Readonly, so the list itself is never replaced, but callers add to and clear it through
        /// Warnings.
        /// </summary>
        private readonly List<BaseWarning> warnings = new List<BaseWarning>();

        #endregion Private fields

        #region Public properties

        public List<BaseWarning> Warnings
        {
            get { return warnings; }
        }

        #endregion Public properties
    }
}
