/*
 * Compares two linked servers and then, optionally, their logins. The base comparison creates the
 * result, which is tagged as a linked server. Only on an Equal outcome are the connection,
 * collation, role and timeout properties checked into it, and only then are the login collections
 * compared. Login results are not nested under this result. They are appended to
 * options.Resultset.
 */
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.Shared;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.ServerComparer
{
    public class LinkedServerComparer : BaseComparer<SelsaRen.Common.ServerLoader.LinkedServer>
    {
        public override ComparedObject CompareObjects(SelsaRen.Common.ServerLoader.LinkedServer master, SelsaRen.Common.ServerLoader.LinkedServer target, ComparisonOptions options)
        {
            if (master == null && target == null)
                return null;


            ComparedObject res = base.CompareObjects(master, target, options);
            res.Type = ObjectType.LINKEDSERVER;

            // If the base reports anything but Equal, neither the properties nor the logins are
            // compared.
            if (res.Result == ComparisonResult.Equal)
            {
                CompareString("Catalog", res, options);
                CompareProps<bool>("CollationCompatible", res);
                CompareString("CollationName", res, options);
                CompareProps<int>("ConnectTimeout", res);
                CompareProps<bool>("DataAccess", res);
                CompareString("DataSource", res, options);
                CompareProps<DateTime>("DateLastModified", res);
                CompareProps<bool>("DistPublisher", res);
                CompareProps<bool>("Distributor", res);
                CompareProps<bool>("IsPromotionofDistributedTransactionsForRPCEnabled", res);
                CompareProps<bool>("LazySchemaValidation", res);
                CompareString("Location", res, options);
                CompareString("ProductName", res, options);
                CompareString("ProviderName", res, options);
                CompareProps<bool>("Publisher", res);
                CompareProps<int>("QueryTimeout", res);
                CompareProps<bool>("Rpc", res);
                CompareProps<bool>("RpcOut", res);
                CompareProps<bool>("Subscriber", res);
                CompareProps<bool>("UseRemoteCollation", res);
                CompareString("ProviderString", res, options);
                CompareString("Name", res, options);

                // The collection comparer is looked up by the login collection's type, and its
                // results are added to options.Resultset, so they appear as entries of their own
                // beside this one rather than inside res. Marking LINKEDSERVERLOGIN as ignored
                // skips this step.
                if (options.IgnoreObjectType[ObjectType.LINKEDSERVERLOGIN] == false)                  
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(SelsaRen.Common.ServerLoader.LinkerServerLoginCollection)).CompareObjects(master.LinkedServerLogins, target.LinkedServerLogins, options));
                
            }

            return res;
        }
    }
}
