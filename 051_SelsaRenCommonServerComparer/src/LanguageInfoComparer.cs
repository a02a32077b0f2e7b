/*
 * Compares two language-info entries. When both are null there is no result. Otherwise the base
 * result is tagged as language info.
 */
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.Shared;
using System;

namespace SelsaRen.Common.ServerComparer
{
    public class LanguageInfoComparer : BaseComparer<SelsaRen.Common.ServerLoader.LanguageInfo>
    {
        public override ComparedObject CompareObjects(SelsaRen.Common.ServerLoader.LanguageInfo master, SelsaRen.Common.ServerLoader.LanguageInfo target, ComparisonOptions options)
        {
            if (master == null && target == null)
                return null;

            ComparedObject res = base.CompareObjects(master, target, options);
            res.Type = ObjectType.LANGUAGEINFO;
            
            // The locale ID and the name are checked only on an Equal base outcome. The name goes
            // through CompareString with the options.
            if (res.Result == ComparisonResult.Equal)
            {
                CompareProps<int>("Lcid", res);
                CompareString("Name", res, options);
            }

            return res;
        }
    }
}
