/*
 * Builds LINQ predicates from optional filters for the health check, alert and activity sets. Each
 * method starts from LinqKit's always-true predicate and ANDs one clause for each filter value
 * that is set. A null filter, or one with no values, therefore matches every row.
 */
using System;
using System.Linq.Expressions;
using SelsaRen.Manage.Shared.Activities;
using SelsaRen.Manage.Shared.EntityFilters;
using SelsaRen.Manage.Shared.Filters;
using LinqKit;

namespace SelsaRen.Manage.CRD
{
  public static class ExpressionBuilder
  {
    public static Expression<Func<health_checkSQL, bool>> BuildFilterExpression(HealthCheckFilter filter)
    {
      var expression = PredicateBuilder.New<health_checkSQL>(true);

      if (filter == null)
        return expression;

      // The lambda captures the filter object, so ServerId.Value is read when the query is
      // translated, not now.
      if (filter.ServerId.HasValue)
        expression = expression.And(c => c.server_id == filter.ServerId.Value);

      return expression;
    }

    public static Expression<Func<alertSQL, bool>> BuildAlertsFilterExpression(AlertFilter filter)
    {
      var expression = PredicateBuilder.New<alertSQL>(true);

      if (filter == null)
        return expression;

      if (filter.JobInfoId.HasValue)
      {
        expression = expression.And(c => c.job_info_id == filter.JobInfoId.Value);
      }

      if (filter.LastNDays.HasValue)
      {
        // The cutoff is fixed in local time when the expression is built. For example, LastNDays 7
        // at noon keeps rows whose time is strictly after noon seven days earlier.
        var fromDate = DateTime.Now - TimeSpan.FromDays(filter.LastNDays.Value);
        expression = expression.And(c => c.time > fromDate);
      }

      return expression;
    }

    public static Expression<Func<activitiesSQL, bool>> BuildActivityFilterExpression(ActivityFilter filter)
    {
      var expression = PredicateBuilder.New<activitiesSQL>(true);

      if (filter == null)
        return expression;
      

      // LastNDays is the only filter value checked, and it is compared against date_started.
      if (filter.LastNDays.HasValue)
      {
        var fromDate = DateTime.Now - TimeSpan.FromDays(filter.LastNDays.Value);
        expression = expression.And(c => c.date_started > fromDate);
      }

      return expression;
    }
  }
}
