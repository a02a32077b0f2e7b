/*
 * Usage definition variant that overrides Columns and TableName again, marking them Ignore and
 * ExcludeFromCodeCoverage while keeping them as auto-properties.
 */
using SelsaRen.Common.SharePointLoader.Code.Helper;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Diagnostics;
using SelsaRen.Common.SharePointLoader.Code.Resources;
using Microsoft.SharePoint.Administration;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.UsageService
{
    public class UsageDefinition2010 : UsageDefinition
    {
        public UsageDefinition2010(object spObject)
            : base(spObject)
        {
        }

        /// <summary>
        /// An auto-property override has its own backing field, so a value set through this type is
        /// not stored in the UsageDefinition override's field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Ignore]
        public override List<ColumnDefinition> Columns { get; internal set; }

        [ExcludeFromCodeCoverage]
        [Ignore]
        public override string TableName { get; internal set; }
    }
}
