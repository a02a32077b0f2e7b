/*
 * Compares a master and a target broker priority and returns null when both are null, otherwise a
 * ComparedObject tagged as a broker priority. Once the base result is Equal, six properties are
 * checked by name. Strings go through CompareString, which also takes the options, and the rest go
 * through CompareProps with a fixed type argument.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class BrokerPriorityComparer : BaseComparer<BrokerPriority>
    {
        public override ComparedObject CompareObjects(BrokerPriority master, BrokerPriority target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                // Callers get null, not a result object, when neither side exists.
                return null;
            }

            var compObj = base.CompareObjects(master, target, options);
            compObj.Type = ObjectType.BROKERPRIORITY;

            // Properties are checked only when both sides are present.
            if (compObj.Result == ComparisonResult.Equal)
            {
                CompareString("ContractName", compObj, options);
                CompareProps<int>("ID", compObj);
                CompareString("LocalServiceName", compObj, options);
                CompareProps<byte>("PriorityLevel", compObj);
                CompareString("RemoteServiceName", compObj, options);
                CompareString("Name", compObj, options);
            }

            return compObj;
        }
    }
}
