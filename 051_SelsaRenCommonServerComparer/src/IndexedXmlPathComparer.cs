/*
 * Compares two IndexedXmlPath objects. Both null gives null. Otherwise the base comparison result
 * is tagged INDEXEDXMLPATH and, if Equal, thirteen path properties are compared, followed by the
 * DataType of each side. The DataType comparison returns a single object, so it is added to
 * options.Resultset with Add rather than AddRange.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class IndexedXmlPathComparer : BaseComparer<IndexedXmlPath>
    {
        public override ComparedObject CompareObjects(IndexedXmlPath master, IndexedXmlPath target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            ComparedObject comparedObject = base.CompareObjects(master, target, options);
            comparedObject.Type = ObjectType.INDEXEDXMLPATH;

            if (comparedObject.Result == ComparisonResult.Equal)
            {
                CompareProps<int>("ID", comparedObject);
                CompareProps<bool>("IsNode", comparedObject);
                CompareProps<bool>("IsSingleton", comparedObject);
                CompareProps<bool>("IsXQueryMaxlengthInferred", comparedObject);
                CompareProps<bool>("IsXQueryTypeInferred", comparedObject);
                CompareString("Path", comparedObject, options);
                CompareProps<IndexedXmlPathType>("PathType", comparedObject);
                CompareString("PathTypeDesc", comparedObject, options);
                CompareString("SqlTypeCollationName", comparedObject, options);
                CompareProps<int>("XmlComponentID", comparedObject);
                CompareProps<int>("XQueryMaxLength", comparedObject);
                CompareString("XQueryTypeDescription", comparedObject, options);
                CompareString("Name", comparedObject, options);


                if (!options.IgnoreObjectType[ObjectType.DATATYPE])
                {
                    // The DataType comparer is fetched by type from ComparerFactory rather than
                    // constructed here. Its return value is added to Resultset as it is.
                    options.Resultset.Add(ComparerFactory.GetObjectComparer(typeof(DataType)).CompareObjects(master.DataType, target.DataType, options));
                }

                
            }
            return comparedObject;
        }


    }
}
