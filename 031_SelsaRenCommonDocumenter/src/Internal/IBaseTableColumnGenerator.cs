/*
 * Describes one table column by its caption and width, with SetFormat and RestoreFormat calls on a
 * DocumentGenerator.
 */
using SelsaRen.Common.Documenter.Helpers;

namespace SelsaRen.Common.Documenter.Internal
{
    internal interface IBaseTableColumnGenerator
    {
        string Caption { get; }
        WidthDescription Width { get; }
        void RestoreFormat(DocumentGenerator generator);
        void SetFormat(DocumentGenerator generator);
    }    
}
