/*
 * Compares a master and a target ExtendedStoredProcedure. If both inputs are null the result is
 * null. Otherwise the base comparison builds the result, which is tagged as an extended stored
 * procedure. Only when the base reports Equal is it refined by comparing two dates and three
 * strings.
 */
using System;
using SelsaRen.Common.ServerLoader;


namespace SelsaRen.Common.ServerComparer
{
    public class ExtendedStoredProcedureComparer : BaseComparer<ExtendedStoredProcedure>
    {
        public override ComparedObject CompareObjects(ExtendedStoredProcedure master, ExtendedStoredProcedure target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }
            ComparedObject comparedObject = base.CompareObjects(master, target, options);
            comparedObject.Type = ObjectType.EXTENDEDSTOREDPROCEDURE;

            if (comparedObject.Result == ComparisonResult.Equal)
            {
                // The Result check is evaluated once, so these five calls run as a group. Only the
                // CompareString calls receive options.
                CompareProps<DateTime>("CreateDate", comparedObject);
                CompareProps<DateTime>("DateLastModified", comparedObject);
                CompareString("DllFile", comparedObject, options);
                CompareString("Method", comparedObject, options);
                CompareString("Name", comparedObject, options);
            }
            return comparedObject;
        }
    }
}
