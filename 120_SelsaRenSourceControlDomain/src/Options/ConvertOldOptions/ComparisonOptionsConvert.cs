// The old link's comparison options as the comparison engine's options.
using System.Collections.Generic;
using SelsaRen.SourceControl.Domain.Options.ConvertOldOptions.OldOptions;

namespace SelsaRen.SourceControl.Domain.Options.ConvertOldOptions
{
    public static class ComparisonOptionsConvert
    {
        /// <summary>
        /// Old option names the comparison engine keeps under another name.
        /// </summary>
        private static readonly Dictionary<string, string> s_renamed = new Dictionary<string, string>
        {
            { "HeaderDateTime", "UseHeaderDateTime" },
            { "OwnersIncludingType", "IncludingOwnersType" }
        };

        public static SelsaRen.Diff.Engine.Options.Options Convert(ScInfoWrapper scInfoWrapper)
        {
            var options = new SelsaRen.Diff.Engine.Options.Options();
            ComparisonOptions oldOptions = scInfoWrapper?.SCInfo?.ComparisonOptions;
            if (oldOptions == null)
                return options;

            foreach (var oldProperty in typeof(ComparisonOptions).GetProperties())
            {
                string name = s_renamed.TryGetValue(oldProperty.Name, out string newName) ? newName : oldProperty.Name;
                var property = typeof(SelsaRen.Diff.Engine.Options.Options).GetProperty(name);
                if (property != null && property.CanWrite && property.PropertyType == oldProperty.PropertyType)
                    property.SetValue(options, oldProperty.GetValue(oldOptions));
            }
            return options;
        }
    }
}
