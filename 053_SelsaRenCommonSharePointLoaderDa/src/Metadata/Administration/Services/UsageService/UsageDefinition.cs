/*
 * Concrete usage definition that gives the abstract Columns and TableName of the base class plain
 * auto-property bodies. Their values come through internal setters.
 */
using SelsaRen.Common.SharePointLoader.Code.Helper;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Diagnostics;
using Microsoft.SharePoint.Administration;
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.UsageService
{
    public class UsageDefinition : UsageDefinitionBase
    {
        public UsageDefinition(object spObject)
            : base(spObject)
        {
        }

        /// <summary>
        /// Declared here without attributes, whereas UsageDefinition2010 overrides it again and
        /// adds Ignore.
        /// </summary>
        public override List<ColumnDefinition> Columns { get; internal set; }

        public override string TableName { get; internal set; }
    }
}
