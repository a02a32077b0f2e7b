/*
 * Compares two database users into a ComparedObject tagged USER. It returns null when both are
 * null or, with system objects ignored, when either one is a system user. An Equal base outcome
 * leads to checks of authentication, login mapping, schema and identity properties on the result.
 * Then come a DefaultLanguage comparison and extended property comparisons, which go to
 * options.Resultset unless their types are excluded.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class UserComparer : BaseComparer<User>
    {
        public override ComparedObject CompareObjects(User master, User target, ComparisonOptions options)
        {
            if (master == null && target == null)
                return null;

            if (options.IgnoreSystemObjects)
            {
                if ((master != null && master.IsSystemObject) || (target != null && target.IsSystemObject))
                    return null;
            }

            // The base outcome is dereferenced immediately, so it must be non-null whenever one
            // user is given.
            var result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.USER;

            if (result.Result == ComparisonResult.Equal)
            {
                CompareString("AsymmetricKey", result, options);
                CompareProps<AuthenticationType>("AuthenticationType", result);
                CompareString("Certificate", result, options);
                CompareProps<DateTime>("CreateDate", result);
                CompareProps<DateTime>("DateLastModified", result);
                CompareString("DefaultSchema", result, options);
                CompareProps<bool>("HasDBAccess", result);
                CompareProps<int>("ID", result);
                CompareProps<bool>("IsSystemObject", result);
                CompareString("Login", result, options);
                CompareProps<LoginType>("LoginType", result);
                // Sid is compared with CompareBytes, the only byte-wise check among these
                // comparers, rather than with CompareProps.
                CompareBytes("Sid", result);
                CompareProps<UserType>("UserType", result);
                CompareString("Name", result, options);
                // DefaultLanguage is a single child object, so Add is used; both sides are
                // dereferenced, so an Equal result here requires both users to be present.
                if (!options.IgnoreObjectType[ObjectType.DEFAULTLANGUAGE])
                {
                    options.Resultset.Add(ComparerFactory.GetObjectComparer(typeof(DefaultLanguage)).CompareObjects(master.DefaultLanguage, target.DefaultLanguage, options));
                }
                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    // Extended properties form a collection, so they use AddRange and land after
                    // the single DefaultLanguage entry.
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(ExtendedPropertyCollection)).CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }
            }

            return result;
        }
    }
}
