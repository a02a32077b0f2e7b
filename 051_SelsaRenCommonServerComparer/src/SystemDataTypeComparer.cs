/*
 * Compares a system data type on two servers. It returns null when both are absent; otherwise it
 * returns a SYSTEMDATATYPE entry. On an Equal result, the identity, length and null flags, ID,
 * maximum length, precision and scale go through CompareProps, while Collation and Name go through
 * CompareString with the options.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class SystemDataTypeComparer : BaseComparer<SystemDataType>
    {
        public override ComparedObject CompareObjects(SystemDataType master, SystemDataType target, ComparisonOptions options)
        {
            if (master == null &&
                target == null)
                return null;

            ComparedObject obj = base.CompareObjects(master, target, options);
            obj.Type = ObjectType.SYSTEMDATATYPE;

            // With only one side present, none of the nine checks runs, and the entry is left as
            // base.CompareObjects built it.
            if (obj.Result == ComparisonResult.Equal)
            {
                CompareProps(nameof(SystemDataType.AllowIdentity), obj);
                CompareProps(nameof(SystemDataType.AllowLength), obj);
                CompareProps(nameof(SystemDataType.AllowNulls), obj);
                CompareString(nameof(SystemDataType.Collation), obj, options);
                CompareProps(nameof(SystemDataType.ID), obj);
                CompareProps(nameof(SystemDataType.MaximumLength), obj);
                CompareProps(nameof(SystemDataType.NumericPrecision), obj);
                CompareProps(nameof(SystemDataType.NumericScale), obj);
                CompareString(nameof(SystemDataType.Name), obj, options);
            }
            return obj;
        }
    }
}
