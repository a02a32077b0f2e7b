/*
 * Exposes twelve read-only SQL query strings for the dashboard charts; QueryStoreDashboardQueries
 * fills them from Query Store catalog views, and most strings contain a {0} hour placeholder.
 */
namespace SelsaRen.QueryExecutionPlan.ViewModel.SelsaRenOpenQueryStore
{
    interface IDashboardQueriesProvider
    {
        string ElapsedQueryTimes { get; }
        string LogicalIOQuery { get; }
        string MultiplePlansQueries { get; }
        string QueryRowsQuery { get; }
        string TopAvgDurationQuery { get; }
        string TopExecutionsQuery { get; }
        string TopWaitTimeQuery { get; }
        string TopWaitTypesQuery { get; }
        string TotalWaitTasksIntervalQuery { get; }
        string TotalWaitTimeIntervalQuery { get; }
        string UniqueQueries { get; }
        string WorkerTimeQuery { get; }
    }
}
