/*
 * Compares two IndexedXmlPathNamespace objects, returning null when both are null and otherwise
 * the base result tagged INDEXEDXMLPATHNAMESPACE. An Equal base result is refined by the
 * default-URI flag, the Uri and the Name.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class IndexedXmlPathNamespaceComparer : BaseComparer<IndexedXmlPathNamespace>
    {
        public override ComparedObject CompareObjects(IndexedXmlPathNamespace master, IndexedXmlPathNamespace target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            ComparedObject comparedObject = base.CompareObjects(master, target, options);
            comparedObject.Type = ObjectType.INDEXEDXMLPATHNAMESPACE;

            if (comparedObject.Result == ComparisonResult.Equal)
            {
                // No child objects are compared here.
                CompareProps<bool>("IsDefaultUri", comparedObject);
                CompareString("Uri", comparedObject, options);
                CompareString("Name", comparedObject, options);
            }
            return comparedObject;
        }


    }
}
