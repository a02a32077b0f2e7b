/*
 * Compares the mail setup of two servers and returns a flat list of entries rather than a single
 * ComparedObject. Both absent gives an empty list, and one absent gives one SQLMAIL entry naming
 * the side that has it. Otherwise profiles, accounts and configuration values are compared in that
 * order through collection comparers from ComparerFactory, each skipped when its type is set in
 * IgnoreObjectType.
 */
using System.Collections.Generic;

using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.ServerComparer.Interfaces;

namespace SelsaRen.Common.ServerComparer
{
    public class SqlMailComparer : IBaseCollectionComparer
    {
        public IEnumerable<ComparedObject> CompareObjects(object _master, object _target, ComparisonOptions options)
        {
            List<ComparedObject> list = new List<ComparedObject>();
            SqlMail master = _master as SqlMail;
            // The as casts turn an argument of any other type into null, so it is handled like a
            // missing side.
            SqlMail target = _target as SqlMail;

            if (master == null &&
                target == null)
                return list;

            if (master == null ||
                target == null)
            {
                ComparedObject obj = new ComparedObject();
                obj.Type = ObjectType.SQLMAIL;
                obj.MasterObject = master;
                obj.TargetObject = target;

                // Example: if master is present and target is null, the Result is Master; the
                // reverse gives Target.
                if (master == null)
                    obj.Result = ComparisonResult.Target;
                else if (target == null)
                    obj.Result = ComparisonResult.Master;

                list.Add(obj);
                return list;
            }

            IBaseCollectionComparer comparer;

            comparer = ComparerFactory.GetObjectCollectionComparer(typeof(MailProfileCollection));
            
            if (!options.IgnoreObjectType[ObjectType.MAILPROFILE])
            {
                list.AddRange(comparer.CompareObjects(master.Profiles, target.Profiles, options));
            }

            if (!options.IgnoreObjectType[ObjectType.MAILACCOUNT])
            {
                comparer = ComparerFactory.GetObjectCollectionComparer(typeof(MailAccountCollection));
                list.AddRange(comparer.CompareObjects(master.Accounts, target.Accounts, options));
            }

            if (!options.IgnoreObjectType[ObjectType.CONFIGURATIONVALUE])
            {
                comparer = ComparerFactory.GetObjectCollectionComparer(typeof(ConfigurationValueCollection));
                list.AddRange(comparer.CompareObjects(master.ConfigurationValues, target.ConfigurationValues, options));
            }
            
            return list;
        }
    }
}
