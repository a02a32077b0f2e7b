/*
 * Lets the generic collection comparer handle LanguageInfo sequences, naming each item by its
 * Name; a null item throws when it is dereferenced.
 */
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.Shared;
using System.Collections.Generic;

namespace SelsaRen.Common.ServerComparer
{
    public class LanguageInfoCollectionComparer : IEnumerableComparer<SelsaRen.Common.ServerLoader.LanguageInfo, IEnumerable<SelsaRen.Common.ServerLoader.LanguageInfo>>
    {
        public override string GetName(SelsaRen.Common.ServerLoader.LanguageInfo obj)
        {
            return obj.Name;
        }
    }
}
