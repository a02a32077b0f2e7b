/*
 * Compares the SOAP payload of an endpoint on two servers and tags the result SOAPPAYLOAD. Null
 * comes back when both sides are missing, or when IgnoreSystemObjects is set and either side is a
 * system object. After an Equal base comparison, the payload's methods go to the
 * SoapPayloadMethodCollection comparer and its results join options.Resultset. Then the payload's
 * own database, namespace, session and batch settings are checked.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Shared;
using SelsaRen.Common.ServerLoader;
namespace SelsaRen.Common.ServerComparer
{
    public class SoapPayloadComparer : BaseComparer<SoapPayload>
    {
        public override ComparedObject CompareObjects(SoapPayload master, SoapPayload target, ComparisonOptions options)
        {
            if (master == null && target == null) return null;
            if (options.IgnoreSystemObjects)
            {
                if ((master != null && master.IsSystemObject) || (target != null && target.IsSystemObject))
                    return null;
            }
            ComparedObject result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.SOAPPAYLOAD;
            if (result.Result == ComparisonResult.Equal)

            {
                // AddRange is used because the collection comparer yields a sequence of results
                // rather than a single one.
                if (!options.IgnoreObjectType[ObjectType.SOAPPAYLOADMETHOD])
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(SoapPayloadMethodCollection)).CompareObjects(master.SoapPayloadMethods, target.SoapPayloadMethods, options));
                CompareString("DefaultDatabase", result, options);
                CompareString("DefaultNamespace", result, options);
                CompareProps<bool>("IsSessionEnabled", result);
                CompareProps<bool>("IsSqlBatchesEnabled", result);
                CompareProps<bool>("IsSystemObject", result);
                CompareProps<bool>("SessionNeverTimesOut", result);
                CompareString("Name", result, options);
                CompareProps<int>("SessionTimeout", result);
            }
            return result;
        }
    }
}
