/*
 * A report parameter as declared in the report definition: data type, prompt, default values, and
 * flags for blank, null, multiple values, hidden and query use.
 */
using System.Collections.Generic;

namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Report
{
    public interface IParameter
    {
        bool AllowBlank { get; }
        bool AllowMultipleValues { get; }
        string DataType { get; }
        IEnumerable<string> DefaultValues { get; }
        bool HasDefaultValue { get; }
        bool Hidden { get; }
        string Name { get; }
        bool Nullable { get; }
        string Prompt { get; }
        bool UsedInQuery { get; }
    }
}
