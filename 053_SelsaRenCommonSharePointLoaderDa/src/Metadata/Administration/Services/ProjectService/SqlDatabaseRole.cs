/*
 * Keeps the wrapped object in a field and exposes its string form as the role name.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ProjectService
{
    public class SqlDatabaseRole : BaseMetadata
    {
        internal Object spObject;

        public SqlDatabaseRole(object spObject)
            : base(spObject)
        {
            this.spObject = spObject;
        }

        public string RoleName 
        {
            get
            {
                // A null wrapped object gives an empty string, so RoleName never returns null from
                // this branch.
                if (this.spObject != null)
                {
                    return this.spObject.ToString();
                }

                return string.Empty;
            }
        }
    }
}
