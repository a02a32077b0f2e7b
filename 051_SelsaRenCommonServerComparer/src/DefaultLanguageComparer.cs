/*
 * Compares two default languages. When the base comparer reports Equal, the language identifier
 * and the name are checked on the same result, which is tagged as a default language.
 */
using System;

using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class DefaultLanguageComparer : BaseComparer<DefaultLanguage>
    {
        public override ComparedObject CompareObjects(DefaultLanguage master, DefaultLanguage target, ComparisonOptions options)
        {
            // A pair with both sides absent returns null rather than a result.
            if(master == null && target == null)
                return null;

            ComparedObject result = base.CompareObjects(master, target,options);
            result.Type = ObjectType.DEFAULTLANGUAGE;

            if (result.Result == ComparisonResult.Equal)
            {
                CompareProps<int>("Lcid", result);
                CompareString("Name", result, options);
            }

            return result;
        }
    }
}
