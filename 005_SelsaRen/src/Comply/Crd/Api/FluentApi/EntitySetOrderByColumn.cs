using System;
using System.Linq.Expressions;
using SelsaRen.Comply.Shared.Types;


namespace SelsaRen.Comply.Crd.Api.FluentApi {
    /// <summary>
    /// Class EntitySetOrderByColumn.
    /// </summary>
    public class EntitySetOrderByColumn<T> {
        #region Properties

        /// <summary>
        /// Gets or sets the property name.
        /// </summary>
        /// <value>The property name.</value>
        public Expression<Func<T, object>> PropertyName { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [descending].
        /// </summary>
        /// <value><c>true</c> if [descending]; otherwise, <c>false</c>.</value>
        public bool Descending { get; set; }
        #endregion // Properties
    }
}
