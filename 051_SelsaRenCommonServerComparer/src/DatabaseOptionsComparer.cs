/*
 * Compares two sets of database options. A null pair yields null, and every check waits for the
 * base comparison to report Equal. Most options are Boolean switches compared with
 * CompareProps<Boolean>. The rest are two Int32 mirroring values and the PageVerify,
 * RecoveryModel, SnapshotIsolationState and DatabaseUserAccess enums, each compared with its own
 * type argument. No string comparisons occur, so the options argument is only passed to the base
 * call. No child comparers run, and all differences are recorded on the one returned result.
 */
using System;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class DatabaseOptionsComparer : BaseComparer<DatabaseOptions>
    {
        public override ComparedObject CompareObjects(DatabaseOptions master, DatabaseOptions target,
            ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            ComparedObject result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.DATABASEOPTIONS;
            // The type argument given to each CompareProps call must match the property's declared
            // type. For example, MirroringTimeout is passed as Int32, while RecoveryModel is
            // passed as its enum.
            if (result.Result == ComparisonResult.Equal)
            {
                CompareProps<Boolean>("DatabaseOwnershipChaining", result);
                CompareProps<Boolean>("AnsiNullDefault", result);
                CompareProps<Boolean>("AnsiNullsEnabled", result);
                CompareProps<Boolean>("AnsiPaddingEnabled", result);
                CompareProps<Boolean>("AnsiWarningsEnabled", result);
                CompareProps<Boolean>("ArithmeticAbortEnabled", result);
                CompareProps<Boolean>("AutoClose", result);
                CompareProps<Boolean>("AutoCreateStatistics", result);
                CompareProps<Boolean>("AutoCreateStatisticsIncremental", result);
                CompareProps<Boolean>("AutoShrink", result);
                CompareProps<Boolean>("AutoUpdateStatistics", result);
                CompareProps<Boolean>("AutoUpdateStatisticsAsync", result);
                CompareProps<Boolean>("BrokerEnabled", result);
                CompareProps<Boolean>("CloseCursorsOnCommitEnabled", result);
                CompareProps<Boolean>("ConcatenateNullYieldsNull", result);
                CompareProps<Boolean>("DateCorrelationOptimization", result);
                CompareProps<Boolean>("IsParameterizationForced", result);
                CompareProps<Boolean>("LocalCursorsDefault", result);
                CompareProps<Int32>("MirroringRedoQueueMaxSize", result);
                CompareProps<Int32>("MirroringTimeout", result);
                CompareProps<Boolean>("NumericRoundAbortEnabled", result);
                CompareProps<PageVerify>("PageVerify", result);
                CompareProps<Boolean>("QuotedIdentifiersEnabled", result);
                CompareProps<Boolean>("ReadOnly", result);
                CompareProps<RecoveryModel>("RecoveryModel", result);
                CompareProps<Boolean>("RecursiveTriggersEnabled", result);
                CompareProps<SnapshotIsolationState>("SnapshotIsolationState", result);
                CompareProps<Boolean>("Trustworthy", result);
                CompareProps<DatabaseUserAccess>("UserAccess", result);
            }
            return result;
        }
    }
}
