/*
 * Managed property data kinds numbered 1 to 7, with Unsupported at zero. Double (7) follows Binary
 * rather than Decimal.
 */
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
    public enum ManagedDataType
    {
        Unsupported = 0,
        Text = 1,
        Integer = 2,
        Decimal = 3,
        DateTime = 4,
        YesNo = 5,
        Binary = 6,
        Double = 7
    }
}
