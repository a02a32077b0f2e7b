/*
 * Compares two Sequence objects. Two nulls give null. Otherwise the base result is tagged SEQUENCE
 * and, only if Equal, the sequence settings are compared, then the extended properties, the schema
 * and name, and finally the DataType of each side. The extended properties go into
 * options.Resultset with AddRange, while the single DataType result is added with Add.
 */
using System;
using SelsaRen.Common.ServerLoader;


namespace SelsaRen.Common.ServerComparer
{
    public class SequenceComparer : BaseComparer<Sequence>
    {
        public override ComparedObject CompareObjects(Sequence master, Sequence target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            ComparedObject comparedObject = base.CompareObjects(master, target, options);
            comparedObject.Type = ObjectType.SEQUENCE;

            if (comparedObject.Result == ComparisonResult.Equal)
            {
                CompareProps<int>("CacheSize", comparedObject);
                CompareProps<DateTime>("CreateDate", comparedObject);
                // CurrentValue, IncrementValue, MaxValue, MinValue and StartValue use object as
                // the type argument, so no numeric type is fixed for them in this comparer.
                // CurrentValue is compared alongside the configured settings.
                CompareProps<object>("CurrentValue", comparedObject);
                CompareProps<DateTime>("DateLastModified", comparedObject);
                CompareProps<int>("ID", comparedObject);
                CompareProps<object>("IncrementValue", comparedObject);
                CompareProps<bool>("IsCycleEnabled", comparedObject);
                CompareProps<bool>("IsExhausted", comparedObject);
                CompareProps<bool>("IsSchemaOwned", comparedObject);
                CompareProps<object>("MaxValue", comparedObject);
                CompareProps<object>("MinValue", comparedObject);
                CompareString("Owner", comparedObject, options);
                CompareProps<SequenceCacheType>("SequenceCacheType", comparedObject);
                CompareProps<object>("StartValue", comparedObject);

                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(ExtendedPropertyCollection)).CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }

                CompareString("Schema", comparedObject, options);
                CompareString("Name", comparedObject, options);

                // The DataType check runs after Name and can be turned off with DATATYPE in
                // IgnoreObjectType.
                if (!options.IgnoreObjectType[ObjectType.DATATYPE])
                {
                    options.Resultset.Add(ComparerFactory.GetObjectComparer(typeof(DataType)).CompareObjects(master.DataType, target.DataType, options));
                }


            }
            return comparedObject;
        }


    }
}
