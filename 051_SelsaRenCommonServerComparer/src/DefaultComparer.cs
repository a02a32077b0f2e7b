/*
 * Compares two default objects. A null pair returns null. If the base comparison reports Equal, it
 * checks the creation date and ID, then extended properties through a collection comparer, then
 * the text body, header, mode, schema and name. Extended-property results, unless that type is
 * ignored, are appended to options.Resultset instead of the returned result.
 */
using System;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class DefaultComparer : BaseComparer<Default>
    {
        public override ComparedObject CompareObjects(Default master, Default target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            ComparedObject result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.DEFAULT;
            if (result.Result == ComparisonResult.Equal)
            {
                CompareProps<DateTime>("CreateDate", result);
                CompareProps<Int32>("ID", result);
                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    options.Resultset.AddRange(
                        ComparerFactory.GetObjectCollectionComparer(typeof(ExtendedPropertyCollection))
                            .CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }

                // The definition is compared in three parts: body and header as strings through
                // CompareString with the options, then TextMode as a Boolean.
                CompareString("TextBody", result, options);
                CompareString("TextHeader", result, options);
                CompareProps<Boolean>("TextMode", result);
                CompareString("Schema", result, options);
                CompareString("Name", result, options);
            }
            return result;
        }
    }
}
