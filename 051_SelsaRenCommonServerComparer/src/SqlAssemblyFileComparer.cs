/*
 * Compares a master and a target assembly file, returning null when both are null. Otherwise it
 * returns a ComparedObject tagged as an assembly file, whose ID and name are checked when the base
 * result is Equal.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class SqlAssemblyFileComparer : BaseComparer<SqlAssemblyFile>
    {
        public override ComparedObject CompareObjects(SqlAssemblyFile master, SqlAssemblyFile target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            var compObj = base.CompareObjects(master, target, options);
            compObj.Type = ObjectType.SQLASSEMBLYFILE;

            // Properties are compared only when both sides are present.
            if (compObj.Result == ComparisonResult.Equal)
            {
                CompareProps<int>("ID", compObj);
                CompareString("Name", compObj, options);
            }

            return compObj;
        }
    }
}
