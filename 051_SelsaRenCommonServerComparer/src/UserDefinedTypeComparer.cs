/*
 * Compares two UserDefinedType objects. Both null gives null. Otherwise the base result is tagged
 * USERDEFINEDTYPE and, only if Equal, the size, nullability and ownership properties are compared,
 * then a second group of properties. Five nested comparisons follow: binding rule, binding default
 * and default constraint one object each, then extended properties and rules as collections. Each
 * nested comparison has its own IgnoreObjectType switch and appends to options.Resultset.
 */
using System;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class UserDefinedTypeComparer : BaseComparer<UserDefinedType>
    {
        public override ComparedObject CompareObjects(UserDefinedType master, UserDefinedType target, ComparisonOptions options)
        {
            if(master == null && target == null)
            {
                return null;
            }

            ComparedObject comparedObject = base.CompareObjects(master, target, options);
            comparedObject.Type = ObjectType.USERDEFINEDTYPE;

            if(comparedObject.Result == ComparisonResult.Equal)
            {
                CompareProps<int>("ID", comparedObject);
                CompareProps<bool>("IsFixedLength", comparedObject);
                CompareProps<bool>("IsNullable", comparedObject);
                CompareProps<bool>("IsRowGuidCol", comparedObject);
                CompareProps<int>("Length", comparedObject);
                CompareString("Name", comparedObject, options);
                CompareProps<int>("NumericPrecision", comparedObject);
                CompareProps<int>("NumericScale", comparedObject);
                CompareString("Owner", comparedObject, options);
                CompareString("Schema", comparedObject, options);

                // This second group covers the assembly and class names, the Guid, byte ordering,
                // the system flag and the validation method name.
                CompareProps<bool>("IsAssemblyType", comparedObject);
                CompareString("AssemblyName", comparedObject, options);
                CompareString("ClassName", comparedObject, options);
                CompareProps<Guid>("Guid", comparedObject);
                CompareProps<bool>("IsByteOrdered", comparedObject);
                CompareProps<bool>("IsSystemObject", comparedObject);
                CompareString("ValidationMethodName", comparedObject, options);

                // The three single-object comparisons use GetObjectComparer and Add. The two after
                // them use GetObjectCollectionComparer and AddRange, because their members are
                // collections.
                if (!options.IgnoreObjectType[ObjectType.BINDINGRULE])
                {
                    options.Resultset.Add(ComparerFactory.GetObjectComparer(typeof(BindingRule)).CompareObjects(master.BindingRule, target.BindingRule, options));
                }

                if (!options.IgnoreObjectType[ObjectType.BINDINGDEFAULT])
                {
                    options.Resultset.Add(ComparerFactory.GetObjectComparer(typeof(BindingDefault)).CompareObjects(master.BindingDefault, target.BindingDefault, options));
                }

                if (!options.IgnoreObjectType[ObjectType.DEFAULTCONSTRAINT])
                {
                    options.Resultset.Add(ComparerFactory.GetObjectComparer(typeof(DefaultConstraint)).CompareObjects(master.DefaultConstraint, target.DefaultConstraint, options));
                }

                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(ExtendedPropertyCollection)).CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }

                // Rules are compared as a RuleCollection, separately from the single BindingRule
                // compared above.
                if (!options.IgnoreObjectType[ObjectType.RULE])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(RuleCollection)).CompareObjects(master.Rules, target.Rules, options));
                }
            }
            return comparedObject;
        }


    }
}
