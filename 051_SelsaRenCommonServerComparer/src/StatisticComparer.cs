/*
 * Compares a master and a target statistic and returns null when both are null, or a
 * ComparedObject tagged as a statistic. With an Equal base result it checks by property name the
 * filter, file group, creation and recomputation flags, last update time and sampled figures such
 * as density, rows and steps. It then compares the statistic columns as a child collection, whose
 * results go to options.Resultset unless that kind is ignored.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class StatisticComparer : BaseComparer<Statistic>
    {
        public override ComparedObject CompareObjects(Statistic master, Statistic target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            var compObj = base.CompareObjects(master, target, options);
            compObj.Type = ObjectType.STATISTIC;

            // Property checks run only when both sides are present.
            if (compObj.Result == ComparisonResult.Equal)
            {
                CompareString("FileGroup", compObj, options);
                CompareString("FilterDefinition", compObj, options);
                CompareProps<bool>("HasFilter", compObj);
                CompareProps<int>("ID", compObj);
                CompareProps<bool>("IsAutoCreated", compObj);
                CompareProps<bool>("IsFromIndexCreation", compObj);
                CompareProps<bool>("IsTemporary", compObj);
                // The last update time and the sampled figures below are checked along with the
                // definition properties, so their values take part in the comparison too.
                CompareProps<System.DateTime>("LastUpdated", compObj);
                CompareProps<bool>("NoAutomaticRecomputation", compObj);
                CompareString("Name", compObj, options);
                CompareProps<double>("AverageKeyLength", compObj);
                CompareProps<double>("Density", compObj);
                CompareProps<int>("Rows", compObj);
                CompareProps<int>("RowsSampled", compObj);
                CompareProps<byte>("Steps", compObj);

                // Column results are appended as separate Resultset entries, and compObj is not
                // passed to the collection comparer.
                if (!options.IgnoreObjectType[ObjectType.STATISTICCOLUMN])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(StatisticColumnCollection)).CompareObjects(master.StatisticColumns, target.StatisticColumns, options));
                }
            }

            return compObj;
        }
    }
}
