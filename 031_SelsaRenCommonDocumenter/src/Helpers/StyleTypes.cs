/*
 * Lists twelve style kinds for generated documents, with implicit values from 0 (Unknown) through
 * 11 (VerticalMiddle).
 */
using Aspose.Words;

namespace SelsaRen.Common.Documenter.Helpers
{
    /// <summary>
    /// Represents style type
    /// </summary>
    internal enum StyleTypes
    {
        Unknown,
        Header,
        SecondaryHeader,
        Body,
        Section,
        Hyperlink,
        TableCaption,
        Table,
        TotalCounter,
        PropertyTable,
        DdlTable,
        VerticalMiddle
    }
}
