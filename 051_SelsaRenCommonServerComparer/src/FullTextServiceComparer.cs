/*
 * Compares the full-text service settings of two servers and tags the result FULLTEXTSERVICE. Null
 * comes back only when both sides are missing. When the base comparison reports Equal, four
 * language lists go to collection comparers from ComparerFactory and their results are appended to
 * options.Resultset. Then the service's own flags, timeouts, default path, resource usage and
 * catalog upgrade option are checked against this result.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Shared;
using SelsaRen.Common.ServerLoader;
namespace SelsaRen.Common.ServerComparer
{
    public class FullTextServiceComparer : BaseComparer<FullTextService>
    {
        public override ComparedObject CompareObjects(FullTextService master, FullTextService target, ComparisonOptions options)
        {
            if (master == null && target == null) return null;
            ComparedObject result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.FULLTEXTSERVICE;
            if (result.Result == ComparisonResult.Equal)

            {
                // The LANGUAGEINFO switch covers both Languages and SemanticLanguages, which share
                // the comparer registered for IEnumerable<LanguageInfo>.
                if (!options.IgnoreObjectType[ObjectType.LANGUAGEINFO])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(IEnumerable<LanguageInfo>)).CompareObjects(master.Languages, target.Languages, options));
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(IEnumerable<LanguageInfo>)).CompareObjects(master.SemanticLanguages, target.SemanticLanguages, options));
                }
                // The LANGUAGE switch separately controls the two system language lists, which are
                // typed as LanguageCollection and so use a different comparer from the lists
                // above.
                if (!options.IgnoreObjectType[ObjectType.LANGUAGE])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(LanguageCollection)).CompareObjects(master.SystemLanguages, target.SystemLanguages, options));
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(LanguageCollection)).CompareObjects(master.SystemSemanticLanguages, target.SystemSemanticLanguages, options));
                }
                CompareProps<bool>("AllowUnsignedBinaries", result);
                // ConnectTimeout and DataTimeout are compared as TimeSpan values, not as strings.
                CompareProps<TimeSpan>("ConnectTimeout", result);
                CompareProps<TimeSpan>("DataTimeout", result);
                CompareString("DefaultPath", result, options);
                CompareProps<bool>("LoadOSResourcesEnabled", result);
                CompareProps<ResourceUsage>("ResourceUsage", result);
                CompareProps<FullTextCatalogUpgradeOption>("CatalogUpgradeOption", result);
                CompareString("Name", result, options);
            }
            return result;
        }
    }
}
