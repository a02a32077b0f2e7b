/*
 * Compares two OrderColumn objects, giving null when both are null and otherwise the base result
 * tagged ORDERCOLUMN. An Equal base result is then refined by comparing the Descending flag, the
 * ID and the Name, with no child objects involved.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class OrderColumnComparer : BaseComparer<OrderColumn>
    {
        public override ComparedObject CompareObjects(OrderColumn master, OrderColumn target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            ComparedObject comparedObject = base.CompareObjects(master, target, options);
            comparedObject.Type = ObjectType.ORDERCOLUMN;

            if (comparedObject.Result == ComparisonResult.Equal)
            {
                CompareProps<bool>("Descending", comparedObject);
                CompareProps<int>("ID", comparedObject);
                CompareString("Name", comparedObject, options);
            }
            return comparedObject;
        }


    }
}
