/*
 * One query parameter, with its database type, default value and flags for multiple values, nulls,
 * omission and read-only.
 */
namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Common
{
    public interface IDataSetQueryParameter
    {
        string DbType { get; }
        string DefaultValue { get; }
        bool IsMultiValued { get; }
        string Name { get; }
        bool Nullable { get; }
        bool OmitFromQuery { get; }
        bool ReadOnly { get; }
    }
}
