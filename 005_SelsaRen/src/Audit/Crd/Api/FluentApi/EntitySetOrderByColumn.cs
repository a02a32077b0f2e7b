/*
 * Pairs a property-selector expression with a flag choosing descending over ascending sort order.
 */
using System;
using System.Linq.Expressions;

namespace SelsaRen.Audit.Crd.Api.FluentApi
{
    public class EntitySetOrderByColumn<T>
    {
        public bool Descending { get; set; }
        public Expression<Func<T, object>> PropertyName { get; set; }
    }
}
