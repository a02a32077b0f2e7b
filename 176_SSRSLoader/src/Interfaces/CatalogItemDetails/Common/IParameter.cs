/*
 * A parameter as the data origin reports it for a catalog item, with server-side details that the
 * report-definition IParameter lacks. These include dependencies, state name, error message,
 * prompt-user flag, and valid values as key/value pairs. Two flags say whether the default values
 * and the valid values come from a query.
 */
using System.Collections.Generic;

namespace SSRSLoader.Interfaces.CatalogItemDetails.Common
{
    public interface IParameter
    {
        bool AllowBlank { get; }
        bool AllowMultipleValues { get; }
        IEnumerable<string> DefaultValues { get; }
        bool DefaultValuesQueryBased { get; }
        IEnumerable<string> Dependencies { get; }
        string ErrorMessage { get; }
        string Name { get; }
        bool Nullable { get; }
        string ParameterStateName { get; }
        string ParameterTypeName { get; }
        string Prompt { get; }
        bool PromptUser { get; }
        bool UsedInQuery { get; }
        IEnumerable<System.Collections.Generic.KeyValuePair<string, string>> ValidValues { get; }
        bool ValidValuesQueryBased { get; }
    }
}
