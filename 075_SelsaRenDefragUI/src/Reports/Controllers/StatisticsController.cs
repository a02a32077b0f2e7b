/*
 * Factory that picks a statistics controller from the static ChooseReport value and the object's
 * type. Values below 4 choose a controller for each SqlObjectType, values 4, 5 and 6 choose
 * special reports, and any other value throws ArgumentOutOfRangeException.
 */
using SelsaRen.Defrag.UI.Controls;

namespace SelsaRen.Defrag.UI.Reports.Controllers
{
    internal static class StatisticsController
    {
        /// <summary>
        /// Process-wide mutable state that callers set before calling Create, and which Create
        /// itself may overwrite.
        /// </summary>
        public static int ChooseReport { get; set; }

        public static IStatisticsController Create(SqlObjectInfo sqlObjectInfo)
        {
            // Negative values also take this branch.
            if (ChooseReport < 4)
            {
                switch (sqlObjectInfo.Type)
                {
                    case SqlObjectType.Root:
                        return new RootStatisticsController(sqlObjectInfo);
                    case SqlObjectType.Server:
                        return new ServerStatisticsController(sqlObjectInfo);
                    case SqlObjectType.Database:
                        return new DatabaseStatisticsController(sqlObjectInfo);
                    case SqlObjectType.Table:
                        return new TableStatisticsController(sqlObjectInfo);
                    case SqlObjectType.Index:
                        return new IndexStatisticsController(sqlObjectInfo);
                    default:
                        throw new System.ArgumentOutOfRangeException();
                }
            }

            if ( ChooseReport == 4)
            {
                return new StatisticsInfoController(sqlObjectInfo);
            }

            if (ChooseReport == 5)
            {
                if (sqlObjectInfo.Type == SqlObjectType.Index)
                {
                    // A top-N report for a single index falls back to the index controller and
                    // resets ChooseReport to 1, so later calls stay on the per-object path.
                    ChooseReport = 1;
                    return new IndexStatisticsController(sqlObjectInfo);
                }

                return new TopN_ReportController(sqlObjectInfo);
            }

            if (ChooseReport == 6)
            {
                return new AllRegisteredObjectsController(sqlObjectInfo);
            }

            throw new System.ArgumentOutOfRangeException();
        }
    }
}
