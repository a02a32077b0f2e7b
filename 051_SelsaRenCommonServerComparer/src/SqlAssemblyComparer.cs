/*
 * Compares a master and a target SQL assembly and returns null when both are null, or when system
 * objects are ignored and either side is one. Otherwise it returns a ComparedObject tagged as an
 * assembly. With an Equal base result it checks the security level, date, culture, ID, flags,
 * owner and public key bytes. It then appends extended property, assembly file and version results
 * to options.Resultset before checking the name.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class SqlAssemblyComparer : BaseComparer<SqlAssembly>
    {
        public override ComparedObject CompareObjects(SqlAssembly master, SqlAssembly target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            if (options.IgnoreSystemObjects)
            {
                // Either side being a system object is enough: master system with target null, or
                // master non-system with target system, both return null, so such a pair yields no
                // result at all.
                if ((master != null && master.IsSystemObject) || (target != null && target.IsSystemObject))
                {
                    return null;
                }
            }

            var compObj = base.CompareObjects(master, target, options);
            compObj.Type = ObjectType.SQLASSEMBLY;

            // Property and child checks run only when both sides are present.
            if (compObj.Result == ComparisonResult.Equal)
            {
                CompareProps<AssemblySecurityLevel>("AssemblySecurityLevel", compObj);
                CompareProps<System.DateTime>("CreateDate", compObj);
                CompareString("Culture", compObj, options);
                CompareProps<int>("ID", compObj);
                CompareProps<bool>("IsSystemObject", compObj);
                CompareProps<bool>("IsVisible", compObj);
                CompareString("Owner", compObj, options);
                // The public key is compared through CompareBytes, a separate helper from the
                // string and typed property checks.
                CompareBytes("PublicKey", compObj);

                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(ExtendedPropertyCollection)).CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }

                if (!options.IgnoreObjectType[ObjectType.SQLASSEMBLYFILE])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(SqlAssemblyFileCollection)).CompareObjects(master.SqlAssemblyFiles, target.SqlAssemblyFiles, options));
                }

                // Version is always compared, with no ignore option. It adds a single
                // result instead of a range.
                options.Resultset.Add(ComparerFactory.GetObjectComparer(typeof(System.Version)).CompareObjects(master.Version, target.Version, options));

                CompareString("Name", compObj, options);
            }
            return compObj;
        }
    }
}
